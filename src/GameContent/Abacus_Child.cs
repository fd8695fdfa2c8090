/*
 * Attaches to each abacus bead, stores the bead's current stop index and passes each tap straight
 * to the owning AbacusDoor, which does all the movement and checking.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameFrame;

namespace GameContent
{
    public class Abacus_Child : MonoBehaviour, IClickable
    {

        /// <summary>
        /// Set by AbacusDoor.Start through SetParent, and PressDown depends on it.
        /// </summary>
        private AbacusDoor _parent;
        private int _order;//绑定的order

        public int order
        {
            get
            {
                return _order;
            }

            set
            {
                _order = value;
            }
        }

        public void PressDown(Vector3 inputPosition)
        {
            _parent.ChildrenClick(this);
        }

        public void Pressing(Vector3 inputPosition)
        {
        }

        public void PressUp(Vector3 inputPosition)
        {
        }

        public void SetParent(AbacusDoor parent)
        {
            _parent = parent;
        }

    }
}
