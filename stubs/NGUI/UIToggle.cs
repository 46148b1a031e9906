// Replacement for NGUI's UIToggle: keeps the checked state, which a click flips.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public bool value;

    void OnClick()
    {
        if (enabled) value = !value;
    }
}
