// Replacement for NGUI's UIImageButton: a button that swaps sprites; the game only holds it to hang a UIEventListener on its object.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
