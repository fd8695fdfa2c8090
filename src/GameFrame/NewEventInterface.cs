/*
 * Hooks a Button's onClick to an action that receives the button's Transform; any eventName other
 * than onClick adds nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameFrame
{
    public static class NewEventInterface
    {
        public static void AddOnEvent(Transform tr, System.Action<Transform> action, string eventName)
        {
            if (eventName == "onClick")
            {
                tr.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    action(tr);
                });
            }
        }
    }
}
