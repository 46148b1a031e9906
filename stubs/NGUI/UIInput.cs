// Replacement for NGUI's UIInput: keeps the typed text on state.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}
