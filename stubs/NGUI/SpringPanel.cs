// Replacement for NGUI's SpringPanel: eases a panel's local position to a target frame by frame, then calls onFinished.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public OnFinished onFinished;

    Vector3 mTarget;
    float mStrength;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.mTarget = pos;
        sp.mStrength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        // NGUI's spring: each millisecond closes strength/1000 of the remaining distance.
        int ms = (int)Math.Round(Math.Min(Time.deltaTime, 1f) * 1000f);
        float step = 1f - MathF.Pow(1f - 0.001f * mStrength, ms);
        Vector3 now = transform.localPosition + (mTarget - transform.localPosition) * step;
        bool done = Vector3.SqrMagnitude(now - mTarget) < 0.01f;
        transform.localPosition = done ? mTarget : now;
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}
