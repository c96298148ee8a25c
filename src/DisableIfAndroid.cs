using UnityEngine;

public class DisableIfAndroid : MonoBehaviour {
	
	void Awake () {
        // Only on Android: the object is hidden as soon as it wakes.
        if (Application.platform == RuntimePlatform.Android) {
            gameObject.SetActive(false);
        }
    }
}
