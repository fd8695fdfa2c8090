/*
 * Shows a localized prompt before an advertisement, with a watch button and a remove-ads button,
 * and animates its root in on Awake and out on close. Awake caches the child transforms, routes
 * both buttons to Click, and fills every label from helpers that choose Chinese, Japanese or
 * English from the system language. A caller passes the ad callback through showTip; the watch
 * button runs that callback and then closes the panel, while the remove-ads button opens the shop
 * panel on top without closing.
 */
using System;
using DG.Tweening;
using GameFrame;
using UnityEngine;
using UnityEngine.UI;

public class NowShowADPanel : MonoBehaviour
{
    private Transform root;
    private Transform removeAD_btn;
    private Transform lookBtn;
    public Action CB;
    /// <summary>
    /// Holds the most recent panel that ran Awake and is not cleared when that panel is destroyed.
    /// </summary>
    public static NowShowADPanel instance;
    /// <summary>
    /// Read by each text helper: all Chinese variants share one set of strings, Japanese has its
    /// own, and any other language falls back to English.
    /// </summary>
    public static SystemLanguage sl;

    void Awake()
    {
        sl = Application.systemLanguage;
        instance = this;
        root = transform.Find("root");

        removeAD_btn = root.Find("removeAD");

        lookBtn = root.Find("lookBtn");

        // Tweens from the scale the root has in the prefab up to full size; OutBack overshoots
        // slightly before settling.
        root.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);

        NewEventInterface.AddOnEvent(removeAD_btn, Click, "onClick");
        NewEventInterface.AddOnEvent(lookBtn, Click, "onClick");
        //taitl ＆ miaoshu

        root.Find("taitl").GetComponent<Text>().text = GetTitle();
        root.Find("miaoshu").GetComponent<Text>().text = GetDescription();

        root.Find("121").GetComponent<Text>().text = GetThanksText();
        root.Find("removeAD/Text").GetComponent<Text>().text = GetRemoveADText();
        root.Find("lookBtn/Text").GetComponent<Text>().text = GetWatchText();
    }

    string GetTitle()
    {
        if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional || sl == SystemLanguage.Chinese)
            return "即将播放广告了！";
        else if (sl == SystemLanguage.Japanese)
            return "もうすぐ広告が流れます！";
        return "The advertising is going to be played!";
    }

    string GetDescription()
    {
        if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional || sl == SystemLanguage.Chinese)
            return "亲爱的玩家！我们即将为您插播一条广告，广告是我们的收入来源，点击观看按钮后播放广告并继续游戏！";
        else if (sl == SystemLanguage.Japanese)
            return "親愛なるプレイヤー！私達はまもなくあなたのために1本の広告をまきます。広告は私たちの収入源で、ボタンをクリックして広告を流して、ゲームを続けます！";
        return "Dear player! We are going to insert an advertisement for you. Advertising is our source of income. After clicking the watch button, play the ad and continue the game.";
    }

    string GetWatchText()
    {
        if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional || sl == SystemLanguage.Chinese)
            return "观看";
        else if (sl == SystemLanguage.Japanese)
            return "観覧";
        return "watch";
    }

    string GetThanksText()
    {
        if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional || sl == SystemLanguage.Chinese)
            return "感谢您的支持和理解";
        else if (sl == SystemLanguage.Japanese)
            return "ご支持とご理解ありがとうございます";
        return "Thank you for your support and understanding";
    }

    string GetRemoveADText()
    {
        if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional || sl == SystemLanguage.Chinese)
            return "去除广告";
        else if (sl == SystemLanguage.Japanese)
            return "広告を取り除く";
        return "Removal of advertising";
    }



    /// <summary>
    /// 提示
    /// </summary>
    /// <param name="_cb"></param>
    public void showTip(System.Action _cb)
    {
        CB = _cb;
    }

    void Click(Transform tr)
    {
        if (tr == lookBtn)
        {
            // If showTip has not supplied a callback, the watch button does nothing and the panel
            // stays open.
            if (CB != null)
            {
                CB();
                // The callback runs before the close animation starts, so whatever it shows
                // appears while this panel is still shrinking.
                close();
            }
        }
        else if (tr == removeAD_btn)
        {
            // Passing false for worldPositionStays keeps the prefab's local layout under this
            // panel, and the shop panel is destroyed along with it.
            Instantiate(Resources.Load<GameObject>("UIRes/ShopPanel"), transform, false);
        }
    }
    public void close()
    {
        // OnKill fires when the tween finishes and is killed, so the panel is destroyed only after
        // the shrink animation ends.
        root.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).OnKill(() => { Destroy(gameObject); });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
