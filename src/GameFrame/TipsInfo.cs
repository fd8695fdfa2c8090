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
            string langType = Language.Pick(language, "中国", "日本", "美国");
            total = level + "Tips" + page + langType;
        }
    }
}
