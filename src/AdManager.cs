/*
 * Shows ads through Unity Ads: an interstitial with no callback, and a rewarded video whose
 * Finished result calls Reward on the level's controller, while a skipped video gives nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public void PlayInterstitial()
    {
        Advertisement.Show("video");
    }

    public void PlayRewardedVideo()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GameObject.Find("LevelController").GetComponent<LevelController>().Reward();
        }
    }
}
