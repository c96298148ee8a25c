// Stand-in for the ad service: no ads are shown, and a rewarded video is never ready unless a test
// sets rewardedVideoReady.
using UnityEngine;

public class UnityADS : MonoBehaviour
{
    public static UnityADS instance;
    public bool rewardedVideoReady;

    void Awake()
    {
        instance = this;
    }
}
