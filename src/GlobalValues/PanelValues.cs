/*
 * Static, shared panel registries: a list of panels on display now and an untyped pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GlobalValues {
    public class PanelValues {
        public static List<GameObject> DisplayPanelNow = new List<GameObject>(); // 用來管理 使用 XXX.SetActive 方法的面板
        public static System.Collections.Hashtable PanelsPool = new Hashtable();
    }
}
