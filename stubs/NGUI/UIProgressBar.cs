// Replacement for NGUI's UIProgressBar: keeps the fill value, clamped to 0..1.
using System;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;

    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Math.Clamp(value, 0f, 1f); }
    }
}
