/*
 * Shrinks this panel away when its close button is clicked and UIManager reports that it is free.
 */
using UnityEngine;
using UnityEngine.UI;
using GameFrame;

public class noVideoPanel : MonoBehaviour
{
    public Button close;

    void Start()
    {
        close.onClick.AddListener(() =>
        {
            if (UIManager.instance.isFree)
            {
                UIManager.ScaleToSmall(transform);
            }
        });
    }
}
