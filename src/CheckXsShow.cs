/*
 * Each time this object is enabled, shows or hides every direct child according to a PlayerPrefs
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckXsShow : MonoBehaviour {
    private void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            // The key is the child's name minus its last character, so a child named 'XSB_XS13_a'
            // reads 'XSB_XS13_', and only the value 6 shows it.
            if (PlayerPrefs.GetInt(child.name.Remove(child.name.Length - 1, 1)) == 6)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
    }
}
