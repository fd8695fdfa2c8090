/*
 * Picks player-facing text by the device's system language: Chinese in any of Unity's three
 * Chinese values, Japanese, and English for every other language. The two texts here are the coin
 * video offer and the no-video notice.
 */
using UnityEngine;

namespace GameFrame
{
    public static class Language
    {
        public static string GetEachTipsText()
        {
            return Pick(Application.systemLanguage, "观看一段视频即可获得3枚金币！", "動画を1本見ると金貨が3枚もらえます！", "Watch a video to get 3 coins!");
        }

        public static string ADNotReady()
        {
            return Pick(Application.systemLanguage, "现在没有可以观看的视频，请稍后再试。", "今は見られる動画がありません。しばらくしてからもう一度お試しください。", "No video is available right now. Please try again later.");
        }

        /// <summary>
        /// The text for the language: Chinese, Japanese, else English.
        /// </summary>
        internal static string Pick(SystemLanguage sl, string chinese, string japanese, string english)
        {
            if (sl == SystemLanguage.ChineseSimplified || sl == SystemLanguage.ChineseTraditional || sl == SystemLanguage.Chinese)
                return chinese;
            else if (sl == SystemLanguage.Japanese)
                return japanese;
            return english;
        }
    }
}
