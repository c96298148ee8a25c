/*
 * Exposes the component's enable and disable callbacks as inspector events.
 */
using UnityEngine;
using UnityEngine.Events;

public class onEnable : MonoBehaviour
{
    public UnityEvent onEnableEvent;
    public UnityEvent onDisableEvent;


    void OnEnable()
    {
        onEnableEvent.Invoke();
    }

    void OnDisable()
    {
        onDisableEvent.Invoke();
    }
}
