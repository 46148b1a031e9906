// Replacement for NGUI's UIToggle: keeps the checked state, which a click flips. In a group (above 0) a click that
// checks a toggle unchecks the other enabled toggles of the group, and a checked one stays checked.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    public bool value;
    public int group;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        if (!enabled || (group != 0 && value)) return;
        value = !value;
        if (group == 0) return;
        foreach (UIToggle toggle in list)
            if (toggle != this && toggle.group == group) toggle.value = false;
    }
}
