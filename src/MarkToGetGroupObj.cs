/*
 * Declares no members, so it carries only MyMonoBehaviour's cached GameObject and Transform
 * getters.
 */
using UnityEngine;

public class MarkToGetGroupObj : MyMonoBehaviour
{

}
