/*
 * Central UI controller, reached through the static instance set in Awake. It opens and closes
 * panels with scale tweens and manages the tool inventory grid, the sliding options bar, the gold
 * counter, and a timer that allows interstitial ads. isFree is cleared while a panel tween runs
 * and set again when the tween completes or is killed; click handlers across the UI check it so
 * that taps are ignored during animations. currentOpenPanel holds the single panel in front, and
 * opening a different one shrinks and destroys the previous one. Gold is stored in PlayerPrefs
 * under "Counts" and is spent in CheckPermission to unlock hints.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace GameFrame
{
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the static helpers work only after this component has woken.
        /// </summary>
        public static UIManager instance;
        public Transform totalPanel;//都会显示在这个东西top
        public Transform usingRoot;//使用Image和Panel的一个root
        public Transform shopRoot;//使用Shop之类的Root
        public Transform tipsRoot;
        
        public Transform toolRoot;//拥有的所有道具都在这个下面

        public Transform adshowTip;

        private bool _isFree = true;//在执行动画时为false
        public bool isFree
        {
            get { return _isFree; }
            private set { _isFree = value; }
        }
        
        public GameObject screenBlack;
        public GameObject bigBlackBG;
        private Transform shopPanel;//shopPanel,可能会被删除，所以另外拿出来储存
        private Transform currentOpenPanel;//当前显示的Panel或者Image
        
        public Button tipsButton;
        public Button unityADButton;
        public Text toolNameShowText;//显示道具名称

        //控制期权之类的形式
        public Transform optionsContent;//选项条，因其ScaleX会动，所以pivot得把X压到0，也就是左边对齐
        public Transform movePointA;//选项移动
        public Transform movePointB;
        public Transform goldCountText;//金币数
        public Button optionButton;
        public Button goldCreateButton;
        public Button backToMenuButton;
        public Button moreGameButton;
        public Button ADButton;
        public Button backToMain;

        private Transform _choosingTool;//选择了哪只道具

        public Transform choosingTool
        {
            get { return _choosingTool; }
            private set { _choosingTool = value; }
        }

        public Sprite choosingToolSprite;//显示的时候用的!
        private GameObject nowShowAD;

        private Coroutine optionsCoroutine;

        //控制广告条出现的频率，若超过频率则会出现插屏
        public int showIntersectTime = 500;//500秒则发送

        /// <summary>
        /// Becomes true once the timer reaches showIntersectTime, and changeSceneShowIntersect
        /// consumes it.
        /// </summary>
        public bool canShowIntersect = false;

        private int nowTime = 0;
        void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // Calls timer once per second from now on.
            InvokeRepeating("timer",0,1);
            adshowTip = transform.Find("Panel/showAd");
            SetOptionsButtons();//设置期权们的按钮
            SetTipsButton();//设置提示按钮
            SetBlackBGButton();//置灰关闭方法
            UpdateGoldCount();
            SetUnityADButton();//设置unityAD看金币的按钮
            optionsCoroutine = StartCoroutine(HideOptionCoroutine());//开始计时
        }

        private void timer()
        {
            nowTime++;
            // With the default of 500, the flag is raised after 500 calls and the count resets.
            // CancelInvoke then stops all repeating invokes on this component until
            // changeSceneShowIntersect starts the timer again.
            if (nowTime == showIntersectTime)
            {
                Debug.Log("canShowIntersect");
                canShowIntersect = true;
                CancelInvoke();
                nowTime = 0;
            }
        }

        /// <summary>
        /// Does nothing until the timer has raised the flag. Otherwise it lowers the flag, restarts
        /// the one-second timer and shows the prompt asking the player to watch a video.
        /// </summary>
        public void changeSceneShowIntersect()
        {
            if(canShowIntersect)
            {
                canShowIntersect = false;
                InvokeRepeating("timer", 0, 1);
                instance.showTalkToWatchVideo();
            }
        }

        public void showADTime(System.Action cb)
        {
            // Skips opening a second ad notice while a NowShowADPanel instance exists.
            if (NowShowADPanel.instance != null) return;

            showNowPlayADPanel(cb);
        }
        /// <summary>
        /// Hides adshowTip three seconds after the coroutine is started.
        /// </summary>
        private IEnumerator autoClose()
        {
            yield return new WaitForSeconds(3f);
            adshowTip.gameObject.SetActive(false);
        }
        private void showNowPlayADPanel(System.Action cb)
        {
            var item = Resources.Load("NowShowADPanel") as GameObject;

            GameObject panel = Instantiate(item);
            // Passing false keeps the prefab's local layout under this transform instead of its
            // world position.
            panel.transform.SetParent(transform, false);
            panel.GetComponent<NowShowADPanel>().showTip(cb);
        }

        private void showTalkToWatchVideo()
        {

            var item = Resources.Load("talkToWatchVideo") as GameObject;

            GameObject panel = Instantiate(item);
            panel.transform.SetParent(transform, false);
           
        }

        public void SetOptionsButtons()
        {
            optionButton.onClick.AddListener(delegate ()
            {
                // isFree is cleared here and set back by the OnKill of the show or hide tween.
                if (!isFree) return;
                isFree = false;
                if (optionsContent.gameObject.activeInHierarchy)
                {
                    HideOption();
                }
                else
                {
                    ShowOption();
                }
            });

            goldCreateButton.onClick.AddListener(delegate ()
            {
                
                if (!isFree) return;
                if (GameInformation.switchOpen)
                {
                    ShowUnityADPanel();
                }
                else
                {
                    ShowUnityADPanel();
                }

            });

            backToMenuButton.onClick.AddListener(delegate ()
            {
                SceneManager.LoadScene("MenuScene");
            });

            ADButton.onClick.AddListener(delegate ()
            {
                if (!isFree) return;
                ShowUnityADPanel();
            });

            moreGameButton.onClick.AddListener(delegate ()
            {
                
                GameInformation.MoreGame();
            });

            backToMain.onClick.AddListener(delegate()
            {
                // If GameController is busy, the tap only asks it to become free after a delay.
                if (GameController.gameController.isFree)
                {
                    BackToMainDo();
                }
                else
                {
                    GameController.SetFreeDelay(2f);
                }
            });
        }

        /// <summary>
        /// Each call undoes one layer: the most recent object in deleteList is hidden and removed.
        /// Only once the list is empty does it black out the screen, clear secondary content and
        /// hide the button.
        /// </summary>
        public void BackToMainDo()
        {
            // Ignores calls while the button is hidden, which includes every call after the last
            // layer has been undone.
            if (!backToMain.gameObject.activeInHierarchy) return;

            if (GameController.gameController.deleteList.Count > 0)
            {
                GameObject obj = GameController.gameController.deleteList[GameController.gameController.deleteList.Count - 1];
                if (obj != null)
                {
                    obj.SetActive(false);
                    GameController.gameController.deleteList.Remove(obj);
                }
                else
                {
                    // A destroyed object still sits in the list as null and is removed without
                    // being hidden.
                    GameController.gameController.deleteList.Remove(obj);
                }
            }
            else
            {
                ScreenBlack();
                GameController.CleanSecondary();
                backToMain.gameObject.SetActive(false);
            }
        }

        private void HideOption()
        {
            goldCountText.gameObject.SetActive(false);
            // OnKill also fires when ShowOption kills this tween, so isFree is restored either
            // way.
            optionsContent.DOMoveX(movePointA.position.x, 0.6f).SetEase(Ease.InBack).OnKill(delegate ()
            {
                isFree = true;
                optionsContent.gameObject.SetActive(false);
            });
        }

        private void ShowOption()
        {
            UpdateGoldCount();
            // Restarts the three-second auto-hide countdown on each show, but only if one was
            // started in Start.
            if (optionsCoroutine != null)
            {
                StopCoroutine(optionsCoroutine);
                optionsCoroutine = StartCoroutine(HideOptionCoroutine());
            }
            // Stops a running hide tween first, because its OnKill deactivates the content; the
            // next line then re-enables it.
            optionsContent.DOKill();
            optionsContent.gameObject.SetActive(true);
            optionsContent.DOMoveX(movePointB.position.x, 0.6f).SetEase(Ease.OutBack).OnKill(delegate ()
            {
                isFree = true;
                goldCountText.gameObject.SetActive(true);
            });
        }

        private IEnumerator HideOptionCoroutine()
        {
            yield return new WaitForSeconds(3);
            // An open shop panel prevents the auto-hide. Unity's null check treats a destroyed
            // shop as null again.
            if (instance.shopPanel == null)
            {
                HideOption();
            }
        }

        public void SetTipsButton()
        {
            tipsButton.onClick.AddListener(delegate ()
            {
                // An instantiated panel is named after its prefab plus "(Clone)", hence Contains.
                // Permission for hint 0 is checked, which may spend gold.
                if (isFree && !GetCurrentPanelName().Contains("TipsPanel"))
                {
                    if (CheckPermission(0))
                    {
                        ShowTipsPanel();
                    }
                    else
                    {
                        ShowUnityADPanel();
                    }
                }
            });
        }

        public void SetUnityADButton()
        {
            unityADButton.onClick.AddListener(delegate ()
            {
                if (!isFree) return;
                ShowUnityADPanel();
            });
        }

        private void SetBlackBGButton()
        {
            // The close button is the first child of bigBlackBG, and it destroys the current panel
            // at once without a tween.
            bigBlackBG.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate ()
            {
                if (currentOpenPanel != null)
                {
                    Destroy(currentOpenPanel.gameObject);
                }
                bigBlackBG.SetActive(false);
            });
        }

        public string GetCurrentPanelName()
        {
            if (currentOpenPanel == null)
            {
                return string.Empty;
            }
            return currentOpenPanel.name;
        }

        public string GetCurrentToolName()
        {
            if (choosingTool == null)
            {
                return string.Empty;
            }
            return choosingTool.name;
        }

        public void ShowToolName(string toolName)
        {
            string langType = string.Empty;
            
            // Picks a region label to append to the lookup key; any language other than Chinese or
            // Japanese uses the same label as English.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                case SystemLanguage.Chinese:
                    langType = "中国";
                    break;
                case SystemLanguage.English:
                    langType = "美国";
                    break;
                case SystemLanguage.Japanese:
                    langType = "日本";
                    break;
                default:
                    langType = "美国";
                    break;
            }
            toolNameShowText.DOKill();
            toolNameShowText.gameObject.SetActive(true);
            toolNameShowText.color = Color.clear;
            toolNameShowText.text = string.Empty;
            // Returns with the text empty and fully transparent when no tip table has been loaded.
            if (ReadXml.tipsAll == null) return;


            // The key is GameController.level, then toolName, then the region label, joined with
            // no separator.
            toolNameShowText.text = ReadXml.tipsAll[GameController.level + toolName+langType];

            // Fades to white over 0.6 s, then moves alpha to 0.8 over 2 s before hiding. The
            // DOKill above runs before SetActive(true) because killing a running fade triggers its
            // hide callback.
            toolNameShowText.DOColor(Color.white, 0.6f).OnKill(delegate ()
            {
                toolNameShowText.DOFade(0.8f, 2).OnKill(delegate ()
                {
                    toolNameShowText.gameObject.SetActive(false);
                });
            });
        }

        public static void ShowUnityADPanel()
        {
            // Parented under shopRoot without keeping world position, then popped open; ScaleToBig
            // makes it the current panel.
            GameObject obj = Instantiate(Resources.Load<GameObject>("UIRes/UnityADPanel"), instance.shopRoot, false);
            ScaleToBig(obj.transform);
        }

        public static void ShowTipsPanel()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("UIRes/TipsPanel"), instance.tipsRoot, false);
            ScaleToBig(obj.transform);
        }

        public static void ShowNoVideoPanel()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("UIRes/noVideoPanel"), instance.tipsRoot, false);
            ScaleToBig(obj.transform);
        }

        public static void ShowShopPanel()
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("UIRes/ShopPanel"), instance.tipsRoot, false);
            // Stored so that HideOptionCoroutine leaves the options bar showing while the shop is
            // open; ShowOption slides the bar in.
            instance.shopPanel = obj.transform;
            instance.ShowOption();
            ScaleToBig(obj.transform);
        }

        public static void ShowToolPanel(string toolName)
        {
            // Destroyed at once rather than shrunk, so the new tool view replaces it immediately.
            if (instance.currentOpenPanel != null)
            {
                Destroy(instance.currentOpenPanel.gameObject);
            }
            GameObject result = Resources.Load<GameObject>("UsingThings/" + toolName);

            GameObject resultObj = null;
            // A tool without its own prefab under UsingThings is shown on the generic Paper
            // prefab, using the sprite of the same name from Tools/.
            if (result == null)
            {
                resultObj = Instantiate(Resources.Load<GameObject>("UsingThings/Paper"), instance.usingRoot, false);
                Sprite mySprite = Resources.Load<Sprite>("Tools/" + toolName);
                resultObj.GetComponent<Image>().sprite = mySprite;
            }
            else
            {
                resultObj = Instantiate(result, instance.usingRoot, false);
            }
            // Named after the tool so that GetCurrentPanelName reports it.
            resultObj.name = toolName;//name
            instance.currentOpenPanel = resultObj.transform;
            ScaleToBig(resultObj.transform);
            GameSave.OpenHideObjs(resultObj.transform);//检测一下是否有内部道具
        }

        public static void ScaleToBig(Transform tr)
        {
            SoundsManager.PlaySound_Bubble();
            // A different panel already in front shrinks over 0.2 s and is destroyed afterwards;
            // passing the current transform again skips this.
            if (instance.currentOpenPanel != null && instance.currentOpenPanel != tr)
            {
                Transform oldTr = instance.currentOpenPanel;
                instance.currentOpenPanel.DOScale(0, 0.2f).OnKill(delegate ()
                {
                    // ShowToolPanel may already have destroyed it.
                    if (oldTr != null)
                        Destroy(oldTr.gameObject);
                });
            }
            // isFree stays false until the 0.4 s pop-in ends, and the dark backdrop stays on while
            // the panel is shown.
            instance.isFree = false;
            instance.bigBlackBG.SetActive(true);
            instance.currentOpenPanel = tr;
            tr.localScale = Vector3.zero;
            tr.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnKill(delegate ()
            {
                instance.isFree = true;
                instance.bigBlackBG.SetActive(true);
            });
        }

        public static void ScaleToSmall(Transform tr)
        {
            if (tr != null)
            {
                instance.isFree = false;
                // Destroys the panel only after the shrink, and the same callback turns off the
                // backdrop and restores isFree.
                tr.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).OnKill(delegate ()
                {
                    instance.isFree = true;
                    instance.bigBlackBG.SetActive(false);
                    if (tr != null)
                        Destroy(tr.gameObject);
                });
            }
        }
        public static Transform GetEmptyGrid()
        {
            for (int i = 0; i < instance.toolRoot.childCount; i++)
            {
                Transform childTr = instance.toolRoot.GetChild(i);
                // A slot with no children holds no tool, so the first such slot is reused.
                if (childTr.childCount == 0)//这个格子是空着的
                {
                    return childTr;
                }
            }
            instance.toolRoot.DOKill();
            // When every slot is full, the grid shifts up by one slot spacing (the y distance from
            // child 0 to child 1) and a new empty slot is appended. For example, children at y 100
            // and 80 move the grid up by 20. This needs at least two slots.
            instance.toolRoot.DOMoveY(instance.toolRoot.position.y + (instance.toolRoot.GetChild(0).position.y - instance.toolRoot.GetChild(1).position.y), 0.1f, false);
            GameObject result = Instantiate(Resources.Load<GameObject>("UIRes/EmptyTool"), instance.toolRoot, false);
            return result.transform;
        }

        public static Transform InitTool(string toolName, int useTimes, string readName = null)
        {
            Transform toolTransform = GetEmptyGrid();
            toolTransform.name = toolName;
            GameObject pic = Instantiate(Resources.Load<GameObject>("UIRes/ToolPic"), toolTransform, false);
            pic.name = "ToolPic";
            // The slot prefab must carry ClickOnTools, which receives the use count, the icon and
            // the name used for reading.
            ClickOnTools setInfo = toolTransform.GetComponent<ClickOnTools>();
            setInfo.useTimes = useTimes;
            setInfo.SetPicSprite(toolName);
            // An empty or null readName falls back to toolName.
            if (readName != string.Empty && readName != null)
            {
                setInfo.readName = readName;
            }
            else
            {
                setInfo.readName = toolName;
            }
            GameObject read = Instantiate(Resources.Load<GameObject>("UIRes/ReadTool"), toolTransform, false);
            // The read button opens the tool's panel only when no UI tween is running.
            read.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                if (instance.isFree)
                {
                    ShowToolPanel(toolName);
                }
            });
            return toolTransform;
        }
        public static Transform InitTool(string toolName, int useTime, Vector3 position, string readName = null)
        {
            Transform toolInited = InitTool(toolName, useTime, readName);
            GameObject pic = toolInited.Find("ToolPic").gameObject;
            // A copy of the icon appears on totalPanel at the given position, grows to 1.6 over
            // 0.2 s, then flies to the slot over 0.4 s. The real icon stays hidden until the copy
            // lands and is destroyed.
            GameObject pic2 = Instantiate(pic, instance.totalPanel, false);
            pic.SetActive(false);
            pic2.transform.position = position;
            pic2.transform.DOScale(1.6f, 0.2f).OnComplete(delegate ()
            {
                pic2.transform.DOMove(toolInited.position, 0.4f).OnKill(delegate ()
                {
                    pic.SetActive(true);
                    Destroy(pic2);
                });
            });
            return toolInited;
        }

        public void SetChooseTool(Transform tool)
        {
            choosingTool = tool;
        }
        public void UnChooseTool()//取消当前选择
        {
            // Lets the tool undo its own selection state before the reference is cleared.
            if (choosingTool != null)
            {
                choosingTool.GetComponent<ClickOnTools>().UnChooseTool();
                choosingTool = null;
            }
        }

        public static void UpdateGoldCount()
        {
            // Displays as "X" followed by the count, for example "X12"; a missing key shows "X0".
            instance.goldCountText.GetComponent<Text>().text = "X" + PlayerPrefs.GetInt("Counts").ToString();
        }

        /// <summary>
        /// Returns true when the hint is already unlocked, meaning a stored 6 under the per-hint
        /// key TipsG{level}T{id} or under the per-level key TipsG{level}. Otherwise, with at least
        /// 5 gold, it takes 5, stores 6 under the hint key, passes the key to SaveBuy and refreshes
        /// the counter. With 4 gold or less it returns false and changes nothing.
        /// </summary>
        public static bool CheckPermission(int id)
        {
            string str = "TipsG" + Tips.level + "T" + id;
            if ((PlayerPrefs.GetInt(str) == 6) || (PlayerPrefs.GetInt("TipsG" + Tips.level) == 6))
            {
                return true;
            }
            else if (PlayerPrefs.GetInt("Counts") >= 5)
            {
                PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") - 5);
                PlayerPrefs.SetInt(str, 6);
                SaveBuy.instance.Save(str);
                UpdateGoldCount();
                return true;
            }
            else
            {
                return false;//没钱
            }
        }

        public static void ScreenBlack()
        {
            instance.screenBlack.SetActive(true);
        }
    }
}
