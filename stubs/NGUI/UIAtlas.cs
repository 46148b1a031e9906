// Replacement for NGUI's UIAtlas: the sprite sheet a UISprite points at; the stand-in holds no art.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
