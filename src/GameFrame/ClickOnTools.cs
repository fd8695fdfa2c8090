/*
 * Tool slot behaviour that works with UIManager's choice state. Choosing swaps the slot's image
 * for UIManager's highlight sprite and unchoosing restores the saved one. UseTool flies a copy of
 * the picture on totalPanel with a DOTween move, and DestroyTool empties the slot.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameFrame
{
    /// <summary>
    /// A tool slot: a click chooses its tool, or unchooses it. The picture is the child "ToolPic".
    /// </summary>
    public class ClickOnTools : MonoBehaviour, IPointerClickHandler
    {
        public int useTimes;
        public string readName;
        private Sprite rawSprite;//选中前格子的图

        public void SetPicSprite(string toolName)
        {
            transform.Find("ToolPic").GetComponent<Image>().sprite = Resources.Load<Sprite>("Tools/" + toolName);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A slot with no children holds no tool, so it cannot be chosen.
            if (transform.childCount == 0 || !UIManager.instance.isFree) return;
            if (UIManager.instance.choosingTool == transform)
            {
                UIManager.instance.UnChooseTool();
                return;
            }
            // Clears any earlier choice through UIManager before this slot becomes the choice.
            UIManager.instance.UnChooseTool();
            UIManager.instance.SetChooseTool(transform);
            Image image = GetComponent<Image>();
            // rawSprite is what UnChooseTool puts back, so it must be read before the highlight
            // replaces it.
            rawSprite = image.sprite;
            image.sprite = UIManager.instance.choosingToolSprite;
            UIManager.instance.ShowToolName(readName);
        }

        public void UnChooseTool()
        {
            GetComponent<Image>().sprite = rawSprite;
        }

        /// <summary>
        /// A copy of the picture flies to target + offset, then callback runs. Spends one use.
        /// </summary>
        public void UseTool(Vector3 target, Vector3 offset, System.Action callback)
        {
            Transform pic = transform.Find("ToolPic");
            GameObject copy = Instantiate(pic.gameObject, UIManager.instance.totalPanel, false);
            copy.transform.position = pic.position;
            // The use is spent when the flight starts, not when callback runs.
            useTimes--;
            // OnKill rather than OnComplete, so the copy is removed and callback runs even when
            // the tween is killed before it ends.
            copy.transform.DOMove(target + offset, 0.4f).OnKill(delegate ()
            {
                Destroy(copy);
                if (callback != null) callback();
            });
        }

        public void DestroyTool()
        {
            if (UIManager.instance.choosingTool == transform)
            {
                UIManager.instance.UnChooseTool();
            }
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
