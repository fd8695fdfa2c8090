using UnityEngine;

namespace GameFrame
{
    public static class GameSave
    {
        /// <summary>
        /// Every object below root whose name is marked 6 in PlayerPrefs is shown, -6 hidden.
        /// </summary>
        public static void OpenHideObjs(Transform root)
        {
            foreach (Transform child in root)
            {
                int mark = PlayerPrefs.GetInt(child.name);
                if (mark == 6 || mark == -6)
                {
                    child.gameObject.SetActive(mark == 6);
                }
                OpenHideObjs(child);
            }
        }
    }
}
