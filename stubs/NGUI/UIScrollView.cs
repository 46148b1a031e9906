// Replacement for NGUI's UIScrollView: keeps its scroll settings and momentum, and moves its panel back to where it started on ResetPosition.
using UnityEngine;

/// <summary>
/// Custom movement never counts as horizontal or vertical here, whereas NGUI checks the axes of
/// customMovement.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public float momentumAmount = 35f;
    public Vector3 currentMomentum = Vector3.zero;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragFinished;

    Vector3 mStartPosition;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
    }

    void Awake()
    {
        mStartPosition = transform.localPosition;
    }

    public void ResetPosition()
    {
        currentMomentum = Vector3.zero;
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        transform.localPosition = mStartPosition;
    }
}
