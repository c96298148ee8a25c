using UnityEngine;
using UnityEngine.Events;

public class Splash : MonoBehaviour
{
    public float delay = 0;
    [SerializeField] UnityEvent OnStart;

    void Update()
    {
        // Waits for the splash screen; Invoke needs the name string to match onStart.
        if (!Application.isShowingSplashScreen)
        {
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
