/*
 * Drives the hint panel: it shows the sprite and localized text for hint activeTipsID of the
 * current level, pages through hints with previous and next buttons, and pops in with a scale
 * tween. Paging forward goes through UIManager.CheckPermission, which may spend gold. Closing the
 * panel counts toward an interstitial ad. level and activeTipsID are static, so the last page
 * viewed carries over into the next panel instance.
 */
using DG.Tweening;
using GameFrame;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace GameFrame
{
    public class Tips : MonoBehaviour
    {
        public GameObject btn_Last;
        public GameObject btn_Next;
        public GameObject btn_Close;
        public Image ima_Tips;
        public Text text_Tips;
        public Text text_TipsPage;
        public static int level = 1;
        public static int activeTipsID = 0;
        private int totalPage;
        /// <summary>
        /// Static, so closes are counted across every Tips panel, while showIntersectCount is read
        /// from the instance being closed.
        /// </summary>
        private static int nowCount;
        public int showIntersectCount = 3;
        // Use this for initialization
        void Start()
        {
            Debug.Log(level);
            totalPage = GetTotalPage();
            text_Tips.font = Resources.Load<Font>("AaWanWan");
            btn_Last.GetComponent<Button>().onClick.AddListener(delegate ()//添加侦听事件  
            {
            ClickLastTipsButton();
            });

            btn_Next.GetComponent<Button>().onClick.AddListener(delegate ()
            {
            ClickNextTipsButton();
            });

            btn_Close.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                if (UIManager.instance.isFree)
                {
                    CloseTipsPanel();
                }
            });

            ShowAndHideNextLast();
            if (ima_Tips.sprite == null)
            {
                ima_Tips.sprite = Resources.Load<Sprite>("Tips" + level + "/T" + activeTipsID);
            }
            if (text_Tips.text == string.Empty)
            {
                // Hint ids are zero-based in sprite paths, but the text key uses id + 1.
                string total = (new TipsInfo(level, (activeTipsID + 1), Application.systemLanguage)).total;
                if (ReadXml.tipsAll.ContainsKey(total))
                {
                    text_Tips.text = ReadXml.tipsAll[total];
                }
                else
                {
                    Debug.Log("not exist key"+ total);
                }
            }
            UpdateTipsContent();
            UIManager.UpdateGoldCount();//updateUI
            transform.localScale = Vector3.zero;
            // Starts from zero scale so the panel pops in with an overshoot.
            transform.DOScale(1, 0.6f).SetEase(Ease.OutBack);
        }

        private void CloseTipsPanel()
        {
            nowCount++;
            // With the default of 3, every third close resets the count and shows an interstitial.
            if (nowCount == showIntersectCount)
            {
                nowCount = 0;
                ADManager.Instance.ShowIntersect();
                Debug.Log("show");
            }
            UIManager.ScaleToSmall(transform);
        }

        private void ClickNextTipsButton()
        {
            // The permission check may deduct gold and unlock the page. If it fails, the panel
            // closes and the gold/video panel opens instead, but only when the UI isn't
            // mid-animation.
            if (UIManager.CheckPermission(activeTipsID + 1))
            {
                activeTipsID++;
                UpdateTipsContent();
                ShowAndHideNextLast();
            }
            else
            {
                if (UIManager.instance.isFree)
                {
                    CloseTipsPanel();
                    UIManager.ShowUnityADPanel();
                }
            }
        }

        private int GetTotalPage()
        {
            switch (level)
            {
                case 1:
                    // Every level yields 45, and totalPage sets both the page label and the page
                    // on which the next button is hidden.
                    return 45;
                case 2:
                    return 45;
                case 3:
                    return 45;
                case 4:
                    return 45;
                case 5:
                    return 45;
            }
            return 45;
        }

        private void ClickLastTipsButton()
        {
            // There is no lower bound here; on page 0 the previous button is hidden by
            // ShowAndHideNextLast.
            activeTipsID--;
            UpdateTipsContent();
            ShowAndHideNextLast();
        }

        private void UpdateTipsContent()
        {
            ima_Tips.sprite = Resources.Load<Sprite>("Tips" + level + "/T" + activeTipsID);
            string total = (new TipsInfo(level, activeTipsID + 1, Application.systemLanguage)).total;
            if (ReadXml.tipsAll.ContainsKey(total))
            {
                text_Tips.text = ReadXml.tipsAll[total];
            }
            else
            {
                Debug.Log("not exist key__"+ total);
            }

            // Shown one-based, so id 0 of 45 reads "1/45".
            text_TipsPage.text = (activeTipsID + 1) + "/" + totalPage;
        }

        private void ShowAndHideNextLast()
        {
            if (activeTipsID == 0)
            {
                btn_Last.SetActive(false);
            }
            else
            {
                btn_Last.SetActive(true);
            }
            if (activeTipsID == totalPage - 1)
            {
                btn_Next.SetActive(false);
            }
            else
            {
                btn_Next.SetActive(true);
            }
        }

        public static void getGold(int num)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the first reward starts from
            // zero; the displayed count is not refreshed here.
            PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + num);
        }
    }
}
