/*
 * Lazily reads the TipsAll text asset from Resources as XML and caches a map from each text
 * element's key to its inner text.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace GameFrame
{
    public static class ReadXml
    {
        private static Dictionary<string, string> _tipsAll;

        /// <summary>
        /// Resources/TipsAll, read on first use; null while it is missing.
        /// </summary>
        public static Dictionary<string, string> tipsAll
        {
            get
            {
                if (_tipsAll == null)
                {
                    TextAsset asset = Resources.Load<TextAsset>("TipsAll");
                    // A missing asset is not cached, so every access tries the load again.
                    if (asset == null) return null;
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(asset.text);
                    Dictionary<string, string> texts = new Dictionary<string, string>();
                    foreach (XmlElement e in doc.GetElementsByTagName("text"))
                    {
                        // A key that appears twice keeps the later element's text, as the indexer
                        // overwrites.
                        texts[e.GetAttribute("key")] = e.InnerText;
                    }
                    _tipsAll = texts;
                }
                return _tipsAll;
            }
        }
    }
}
