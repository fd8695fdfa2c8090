using UnityEngine;

namespace GameFrame
{
    public class SaveBuy
    {
        public static SaveBuy instance = new SaveBuy();

        /// <summary>
        /// Appends a bought hint page to the list in PlayerPrefs "SaveBuy".
        /// </summary>
        public void Save(string key)
        {
            string saved = PlayerPrefs.GetString("SaveBuy", string.Empty);
            PlayerPrefs.SetString("SaveBuy", saved == string.Empty ? key : saved + "," + key);
            PlayerPrefs.Save();
        }
    }
}
