// Replacement for 2D Toolkit: a sprite animator that steps through its current clip one frame per Update.
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
}

public class tk2dSpriteAnimationClip
{
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    private tk2dSpriteAnimationClip clip;

    // Setting a clip starts it again from its first frame.
    public tk2dSpriteAnimationClip CurrentClip
    {
        get { return clip; }
        set { clip = value; CurrentFrame = 0; }
    }

    public int CurrentFrame { get; private set; }

    // Stops on the last frame.
    private void Update()
    {
        if (clip != null && CurrentFrame < clip.frames.Length - 1)
        {
            CurrentFrame++;
        }
    }
}
