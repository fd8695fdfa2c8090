/*
 * Attaches a release handler to an object: AddClickUp adds a ClickUpListener that GameController
 * calls as an IClickable, and only its PressUp acts.
 */
using UnityEngine;

namespace GameFrame
{
    public static class Extend
    {
        public static void AddClickUp(GameObject go, System.Action<GameObject> action)
        {
            go.AddComponent<ClickUpListener>().action = action;
        }
    }

    /// <summary>
    /// Calls action(gameObject) when a press on it is released.
    /// </summary>
    public class ClickUpListener : MonoBehaviour, IClickable
    {
        internal System.Action<GameObject> action;

        public void PressDown(Vector3 inputPosition)
        {
        }

        public void Pressing(Vector3 inputPosition)
        {
        }

        /// <summary>
        /// GameController sends PressUp to the object that was pressed down on, so the action fires
        /// even when the release happens elsewhere.
        /// </summary>
        public void PressUp(Vector3 inputPosition)
        {
            if (action != null)
            {
                action(gameObject);
            }
        }
    }
}
