/*
 * Keeps a switch flag and opens the more-games page in the system browser through
 * Application.OpenURL.
 */
using UnityEngine;

namespace GameFrame
{
    public static class GameInformation
    {
        public static bool switchOpen;
        public static string moreGameUrl = "https://example.com/more-games";

        public static void MoreGame()
        {
            Application.OpenURL(moreGameUrl);
        }
    }
}
