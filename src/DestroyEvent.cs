/*
 * Destroys the GameObject from CachedGameObject whenever DoDestroy is invoked.
 */
using UnityEngine;
/// <summary>
/// 銷毀自身物件
/// </summary>
public class DestroyEvent : MyMonoBehaviour
{
    public void DoDestroy()
    {
        Destroy(CachedGameObject());
    }
}
