/*
 * Debug helper: pressing Space fires the test event and prints the target frame rate; PauseEditor
 * logs an error.
 */
using UnityEngine;
using UnityEngine.Events;

public class TEST : MonoBehaviour {

	public UnityEvent test;

    public void PauseEditor()
    {
        Debug.LogError("Pause");
    }

	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Space))
	    {
	        test.Invoke();
            print(Application.targetFrameRate);
	    }
	}
}
