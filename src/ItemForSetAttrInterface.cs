/*
 * Extends the name-and-ID item contract with an ItemSetAttr getter.
 */
using UnityEngine;

public interface ItemForSetAttrInterface : ItemInterface{
    ItemSetAttr setAttr { get; }
    
}
