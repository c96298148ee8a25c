/*
 * Counts down time real-time seconds from each enable, shows the rounded-up remainder in text, and
 * fires onEnd once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public float time;
    public string format;
    public Text text;

    public UnityEvent onEnd;

    float t;
    bool complite;
    void OnEnable()
    {
        t = time + Time.realtimeSinceStartup;
        complite = false;
    }

    void Update()
    {
        if (t - Time.realtimeSinceStartup < 0 && !complite)
        {
            onEnd.Invoke();
            complite = true;
        }
        // Ceil shows 2.3 remaining seconds as 3; the label stops updating once the remainder
        // reaches -1 or below.
        if (Mathf.Ceil(t - Time.realtimeSinceStartup) >= 0 && text)
        {
            text.text = Mathf.Ceil(t - Time.realtimeSinceStartup).ToString(format);
        }
    }
}
