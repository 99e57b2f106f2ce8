/*
 * Lets Unity's JsonUtility read and write top-level arrays by wrapping each array in an object
 * with a single Items field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using System;
using DG.Tweening;

public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        // JsonUtility cannot parse a bare JSON array, so the input here must be an object whose
        // Items field holds the array.
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }

    /// <summary>
    /// JsonUtility only handles the wrapper because it is marked Serializable and exposes Items as
    /// a public field.
    /// </summary>
    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
