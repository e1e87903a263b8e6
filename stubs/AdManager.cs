// Stand-in for the video ad service: an ad is always ready and finishes at once; it then calls
// AdsRewardResult, or, when that is null, UI_ThreeMatch's UnityAdsRewardResult and then
// VideoRewardResultSetting.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;
    public static Action AdsRewardResult;
    public bool IsAdReady = true;

    private void Awake()
    {
        Instance = this;
    }

    public void Ad_Show(string placement)
    {
        Debug.Log("Ad_Show " + placement);
        if (AdsRewardResult != null)
        {
            AdsRewardResult();
            return;
        }
        UI_ThreeMatch.Instance.UnityAdsRewardResult();
        UI_ThreeMatch.Instance.VideoRewardResultSetting();
    }
}
