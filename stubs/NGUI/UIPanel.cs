// Replacement for NGUI's UIPanel: the clipped area a scroll view moves; the stand-in has no screen, so its area is the single point where the panel stood when it woke. As in NGUI, moving the panel to scroll shifts its clip offset the other way, so the area stays where it is.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    Vector3 mStart;

    public Transform cachedTransform { get { return transform; } }

    public GameObject cachedGameObject { get { return gameObject; } }

    void Awake()
    {
        mStart = transform.localPosition;
    }

    // Bottom-left, top-left, top-right, bottom-right, in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Transform parent = transform.parent;
            Vector3 p = parent == null ? mStart : parent.position + Vector3.Scale(parent.lossyScale, mStart);
            return new Vector3[] { p, p, p, p };
        }
    }
}
