// Replacement for NGUI's UICamera: holds the touch being handled, if any (none unless the player sets one).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 totalDelta;
    }

    public static MouseOrTouch currentTouch;
}
