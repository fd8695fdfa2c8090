/*
 * A lazily built singleton over Unity Ads. The first Instance access initializes the service with
 * ADInfo's game id. After that it reports whether the rewarded video is ready, plays it, and
 * routes the interstitial through UIManager.
 */
using UnityEngine.Advertisements;

namespace GameFrame
{
    public class ADManager
    {
        private static ADManager instance;
        public static ADManager Instance
        {
            get { return instance ?? (instance = new ADManager()); }
        }

        private ADManager()
        {
            Advertisement.Initialize(ADInfo.Instance.Unity_Ad_GameId);
        }

        public bool IsRewardVideoReady
        {
            get { return Advertisement.IsReady("rewardedVideo"); }
        }

        /// <summary>
        /// onFinished runs only when the video was watched to the end.
        /// </summary>
        public void ShowRewardVideo(System.Action onFinished)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = result =>
            {
                // A skipped or failed video, or a null onFinished, gives no call.
                if (result == ShowResult.Finished && onFinished != null) onFinished();
            };
            Advertisement.Show("rewardedVideo", options);
        }

        public void ShowIntersect()
        {
            // The ad is shown by the callback handed to UIManager.showADTime, not directly here.
            UIManager.instance.showADTime(() => Advertisement.Show("video", new ShowOptions()));
        }
    }
}
