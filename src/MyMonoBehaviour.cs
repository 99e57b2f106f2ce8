/*
 * Caches its own GameObject and Transform for subclasses; the getters fill the cache lazily, so
 * they also work when called before this Awake runs.
 */
using UnityEngine;

public class MyMonoBehaviour : MonoBehaviour
{

    private GameObject _cachedGo;
    private Transform _cachedTransform;

    public GameObject CachedGameObject()
    {
        if (_cachedGo == null) _cachedGo = this.gameObject;

        return _cachedGo;
    }

    public Transform CachedTransform()
    {
        if (_cachedTransform == null) _cachedTransform = this.transform;

        return _cachedTransform;
    }

    private void Awake()
    {
        _cachedGo = this.gameObject;
        _cachedTransform = this.transform;
    }
}
