using UnityEngine;

public class DisableIfAndroid : MonoBehaviour {
	
	void Awake () {
        // Runs on every platform: the object is hidden as soon as it wakes.
        gameObject.SetActive(false);
    }
}
