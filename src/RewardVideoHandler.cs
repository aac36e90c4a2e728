/*
 * Forwards rewarded-video callbacks to the IAP component: one starts its reward coroutine on this
 * object, the other clears its WatchVideoTrue flag.
 */
using UnityEngine;

[System.Serializable]
public class RewardVideoHandler : MonoBehaviour {
    public IAP IAPScript;
    public void VideoWatch(int Reward)
    {
        StartCoroutine(IAPScript.VideoWatchReward());
       
    }

    public void WatchVideoTrueFalse(int Reward)
    {
        IAPScript.WatchVideoTrue = false;
    }
}
