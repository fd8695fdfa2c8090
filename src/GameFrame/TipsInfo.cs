using UnityEngine;

namespace GameFrame
{
    /// <summary>
    /// Key of a hint text: level + "Tips" + page + language word, e.g. "1Tips1美国".
    /// </summary>
    public class TipsInfo
    {
        public string total;

        public TipsInfo(int level, int page, SystemLanguage language)
        {
            string langType = "美国";
            if (language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional || language == SystemLanguage.Chinese)
                langType = "中国";
            else if (language == SystemLanguage.Japanese)
                langType = "日本";
            total = level + "Tips" + page + langType;
        }
    }
}
