using UnityEngine;

namespace GameFrame
{
    /// <summary>
    /// Story steps, saved as PlayerPrefs "Step" + name = 6. A string lists steps split by commas.
    /// </summary>
    public static class Steps
    {
        public static bool CheckStep(string steps)
        {
            foreach (string s in Split(steps))
            {
                if (PlayerPrefs.GetInt("Step" + s) != 6) return false;
            }
            return true;
        }

        public static void AddStep(string steps)
        {
            foreach (string s in Split(steps))
            {
                PlayerPrefs.SetInt("Step" + s, 6);
            }
        }

        private static string[] Split(string steps)
        {
            return (steps ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
