/*
 * Keeps the object this component sits on alive across scene loads.
 */
using UnityEngine;

public class AlwaysInTheScene : MyMonoBehaviour {
	void Start () {
        DontDestroyOnLoad(this.gameObject);
	}
}
