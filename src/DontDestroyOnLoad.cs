/*
 * Keeps its object alive across scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	void Awake () {
        DontDestroyOnLoad(this);
    }
}
