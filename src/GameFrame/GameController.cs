/*
 * Central scene controller; the last one to wake becomes the static gameController. Each frame
 * with the left button down, held or released, it turns the mouse into a world point. The
 * Clickable collider under that point at press time becomes pressed, and every IClickable on that
 * object gets the press calls. Static helpers clear the close-up views and restore isFree after a
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameFrame
{
    /// <summary>
    /// Holds the room and its close-ups, and sends the mouse to IClickables on the Clickable layer.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController gameController;
        public static int level = 1;
        public bool isFree = true;
        public List<GameObject> deleteList = new List<GameObject>();
        public Transform mainRoot;//当前房间
        public Transform secondaryRoot;//房间之上的特写
        private GameObject pressed;

        void Awake()
        {
            gameController = this;
        }

        void Update()
        {
            bool down = Input.GetMouseButtonDown(0);
            bool up = Input.GetMouseButtonUp(0);
            if (!down && !up && !Input.GetMouseButton(0)) return;
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (down)
            {
                Collider2D hit = Physics2D.OverlapPoint(point, 1 << LayerMask.NameToLayer("Clickable"));
                // Only the press picks the object; Pressing and PressUp go to it even if the
                // pointer has moved off it.
                pressed = hit != null ? hit.gameObject : null;
                Send(c => c.PressDown(point));
            }
            else if (!up)
            {
                Send(c => c.Pressing(point));
            }
            // A press and release in the same frame give PressDown then PressUp, with no Pressing.
            if (up)
            {
                Send(c => c.PressUp(point));
                pressed = null;
            }
        }

        private void Send(System.Action<IClickable> call)
        {
            // pressed may have been destroyed while held.
            if (pressed == null) return;
            foreach (IClickable c in pressed.GetComponents<IClickable>())
            {
                call(c);
            }
        }

        public static void CleanSecondary()
        {
            foreach (Transform view in gameController.secondaryRoot)
            {
                Destroy(view.gameObject);
            }
            gameController.deleteList.Clear();
        }

        public static void SetFreeDelay(float t)
        {
            gameController.StartCoroutine(gameController.FreeDelay(t));
        }

        private IEnumerator FreeDelay(float t)
        {
            // WaitForSeconds follows Time.timeScale, so the delay stretches when time is slowed.
            yield return new WaitForSeconds(t);
            isFree = true;
        }
    }
}
