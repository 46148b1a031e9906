// Replacement for NGUI's UIButton with the game's additions (red-dot hint, label): on click, when enabled, it calls the "Component.Method" named in onClick on the nearest object at or above it.
using System.Reflection;
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string onClick;
    public ButtonHint hint;
    public GameObject buttonHint;
    public UILabel mLabel;

    [SerializeField] Color mDefaultColor = Color.white;
    [SerializeField] string mNormalSprite;

    // The colour of the button's widget when it is not pressed or hovered.
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) widget.color = value;
        }
    }

    // The sprite the button shows when it is not pressed or hovered.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    void Awake()
    {
        if (mLabel == null) mLabel = FindLabel();
    }

    UILabel FindLabel()
    {
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        return labels.Length > 0 ? labels[0] : null;
    }

    // show also makes the label's object active.
    public void SetButtonLabel(string text, bool show = false)
    {
        if (mLabel == null) mLabel = FindLabel();
        if (mLabel == null) return;
        mLabel.text = text;
        if (show) mLabel.gameObject.SetActive(true);
    }

    void OnClick()
    {
        if (!isEnabled || string.IsNullOrEmpty(onClick)) return;
        int dot = onClick.LastIndexOf('.');
        string componentName = onClick.Substring(0, dot);
        string methodName = onClick.Substring(dot + 1);
        for (Transform t = transform; t != null; t = t.parent)
        {
            foreach (MonoBehaviour component in t.gameObject.GetComponents<MonoBehaviour>())
            {
                if (component.GetType().Name != componentName) continue;
                MethodInfo method = component.GetType().GetMethod(methodName, Type.EmptyTypes);
                if (method == null) break;
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
        Debug.LogWarning("UIButton " + name + ": no " + onClick + " above it");
    }
}
