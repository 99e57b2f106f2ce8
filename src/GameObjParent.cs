/*
 * Base component holding an inspector-filled array of game objects.
 */
using GlobalValues;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class GameObjParent : MyMonoBehaviour
{
    public GameObject[] objArr;
}
