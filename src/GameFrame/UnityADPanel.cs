/*
 * Gold panel that shows the reward amount, an explanation that depends on whether a reward video
 * is loaded, and buttons to watch a video or close. Watching first closes the panel, then either
 * opens the no-video panel or plays the video, whose callback adds 3 gold.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace GameFrame
{
    public class UnityADPanel : MonoBehaviour
    {
        private Text countText;

        public void Start()
        {
            countText = transform.Find("Getting/Count").GetComponent<Text>();
            UpdateCountText();
            transform.Find("Video").GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // The panel closes only when the UI is free, but the video check below runs
                // regardless.
                CloseGoldPanel();
                if (!ADManager.Instance.IsRewardVideoReady)
                {
                    UIManager.ShowNoVideoPanel();
                    return;
                }
                // Gold is added only through this callback, and the counter isn't refreshed here.
                ADManager.Instance.ShowRewardVideo(() => Tips.getGold(3));
            });

            Button closeBtn = transform.Find("Panel/Close").GetComponent<Button>();
            closeBtn.onClick.AddListener(delegate ()
            {
                // Disabled only when the panel closes, so repeat taps during the shrink do nothing
                // and a tap while the UI is busy can be repeated.
                if (UIManager.instance.isFree) closeBtn.interactable = false;
                CloseGoldPanel();
            });
            // The explanation is chosen once at start, so it doesn't change if a video loads
            // later.
            UpdateExplainText();
        }

        private void ClickWatchVideo(int counts)
        {
            SoundsManager.PlaySound_Bubble();
            UpdateCountText();
        }

        private void CloseGoldPanel()
        {
            if (UIManager.instance.isFree)
            {
                UIManager.ScaleToSmall(transform);
            }
        }

        private void UpdateExplainText()
        {
            if (ADManager.Instance.IsRewardVideoReady)
            {
                transform.Find("ExplainText").GetComponent<Text>().text = Language.GetEachTipsText();
            }
            else
            {
                transform.Find("ExplainText").GetComponent<Text>().text = Language.ADNotReady();
            }
        }

        public void UpdateCountText()
        {
            // Fixed to 3, the amount the video callback grants.
            countText.text = "3";
        }
    }
}
