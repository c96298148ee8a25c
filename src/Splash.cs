using UnityEngine;
using UnityEngine.Events;

public class Splash : MonoBehaviour
{
    public float delay = 0;
    [SerializeField] UnityEvent OnStart;

    void Update()
    {
        // Waits for the splash screen, then fires once; Invoke needs the name string to match onStart.
        if (!Application.isShowingSplashScreen)
        {
            enabled = false;
            if (delay > 0)
            {
                Invoke("onStart", delay);
            }
            else
            {
                OnStart.Invoke();
            }
        }
    }

    private void onStart()
    {
        OnStart.Invoke();
    }
}
