// Replacement for NGUI's TweenScale: a scale animation the game only switches on and off; the stand-in draws nothing, so enabled is all it keeps.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
}
