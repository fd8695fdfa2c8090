// Stand-in for the Unity engine's UI (not Unity's code): Text, Image, Button, UnityEvent and the
// pointer click handler that Engine.Click calls.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// Carries no data here, unlike Unity's, which holds the pointer's position, button and press
    /// details.
    /// </summary>
    public class PointerEventData { }
}
