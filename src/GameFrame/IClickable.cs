using UnityEngine;

namespace GameFrame
{
    /// <summary>
    /// Pointer callbacks from GameController, with the pointer's world position.
    /// </summary>
    public interface IClickable
    {
        void PressDown(Vector3 inputPosition);
        void Pressing(Vector3 inputPosition);
        void PressUp(Vector3 inputPosition);
    }
}
