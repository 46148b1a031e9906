// Replacement for NGUI's UIPanel: the clipped area a scroll view moves; the stand-in has no screen, so its area is the single point where it stands.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }

    public GameObject cachedGameObject { get { return gameObject; } }

    // Bottom-left, top-left, top-right, bottom-right, in world space.
    public Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position;
            return new Vector3[] { p, p, p, p };
        }
    }
}
