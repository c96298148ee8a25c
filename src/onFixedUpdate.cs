/*
 * Fires an inspector event on every physics step.
 */
using UnityEngine;
using UnityEngine.Events;

public class onFixedUpdate : MonoBehaviour
{

    public UnityEvent onFixedUpdateEvent;


    void FixedUpdate()
    {
        onFixedUpdateEvent.Invoke();
    }
}
