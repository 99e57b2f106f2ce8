/*
 * A component holding one dictionary from string to GameObject that can be edited in the
 * inspector; the nested subclass of the library's generic base is the type Unity serializes.
 */
using UnityEngine;
using RotaryHeart.Lib.SerializableDictionary;
public class TmpNoteDictForSceneObjs : MyMonoBehaviour
{
    /// <summary>
    /// 暫存於場景上的所有物件 , key = 物件名字
    /// </summary>
    [System.Serializable]
    public class TmpDictClass : SerializableDictionaryBase<string, GameObject> { }
    public TmpDictClass tmpDict;

}
