// Replacement for NGUI's UIEventListener: hands the click and press messages of its object to delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    // A disabled UIButton turns its collider off in NGUI, so its object gets no touches at all.
    bool Touchable()
    {
        UIButton button = GetComponent<UIButton>();
        return button == null || button.isEnabled;
    }

    void OnClick()
    {
        if (onClick != null && Touchable()) onClick(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null && Touchable()) onPress(gameObject, isPressed);
    }
}
