// Replacement for NGUI's UIPlayTween as the game sets it up (enable, then play; disable after playing in reverse): the tweens finish at once, so playing forward shows tweenTarget and playing back hides it. A click plays it towards the other state.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        target.SetActive(forward);
    }

    void OnClick()
    {
        if (!enabled) return;
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        Play(!target.activeSelf);
    }
}
