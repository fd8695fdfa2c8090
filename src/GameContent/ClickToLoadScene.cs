/*
 * Swaps the room under GameController's mainRoot for a Resources prefab, then reapplies saved show
 * and hide marks and tells UIManager the scene changed.
 */
using UnityEngine;
using GameFrame;

namespace GameContent
{
    public static class ClickToLoadScene
    {
        /// <summary>
        /// Replaces the room under mainRoot with Resources/folder/sceneName.
        /// </summary>
        public static void LoadMain(string folder, string sceneName)
        {
            Transform mainRoot = GameController.gameController.mainRoot;
            foreach (Transform room in mainRoot)
            {
                // Unity defers Destroy to the frame's end, so the loop still visits every child.
                Object.Destroy(room.gameObject);
            }
            GameObject newRoom = Object.Instantiate(Resources.Load<GameObject>(folder + "/" + sceneName), mainRoot, false);
            GameSave.OpenHideObjs(newRoom.transform);
            UIManager.instance.changeSceneShowIntersect();
        }
    }
}
