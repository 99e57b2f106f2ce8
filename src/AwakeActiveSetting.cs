/*
 * In Awake, sets each object in the inspector dictionary active or inactive to match its paired
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalValues;

public class AwakeActiveSetting : MyMonoBehaviour {
    public GameObjs.ActiveSettingObjsDictClass ActiveSettingObjsDict;
    void Awake()
    {
        foreach(KeyValuePair<GameObject, bool> keyValuePair in ActiveSettingObjsDict){
            keyValuePair.Key.SetActive(keyValuePair.Value);
        }
    }
}
