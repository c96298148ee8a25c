/*
 * Fires OnStart at Start, or after delay seconds through Invoke, which finds onStart by its name
 * string.
 */
using UnityEngine;
using UnityEngine.Events;

public class start : MonoBehaviour
{

    public float delay = 0;
    [SerializeField] UnityEvent OnStart;

	// Use this for initialization
	void Start () {
	    if (delay > 0)
	    {
	        Invoke("onStart", delay);
	    }
	    else
	    {
	        OnStart.Invoke();
	    }
	}

    void onStart()
    {
        OnStart.Invoke();
    }
}
