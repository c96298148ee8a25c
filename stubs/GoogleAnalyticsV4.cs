// Stand-in for the Google Analytics plug-in: a screen hit is printed instead of sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("Analytics screen: " + title);
    }
}
