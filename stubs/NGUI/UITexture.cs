// Replacement for NGUI's UITexture: keeps the texture it shows on state.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
