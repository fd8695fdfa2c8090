using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each child is shown only when the pref named by the child's name, minus its last character,
/// equals 6. An empty child name makes Remove throw.
/// </summary>
public class CheckXsShow : MonoBehaviour {
    private void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tt = transform.GetChild(i);
            if (PlayerPrefs.GetInt(tt.name.Remove(tt.name.Length - 1, 1)) == 6)
            {
                tt.gameObject.SetActive(true);
            }
            else
            {
                tt.gameObject.SetActive(false);
            }
        }
    }
}
