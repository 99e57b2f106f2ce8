/*
 * Minimal read-only item contract: a name and an integer ID.
 */
using UnityEngine;

public interface ItemInterface
{
    string name { get; }
    int ID { get; }

}
