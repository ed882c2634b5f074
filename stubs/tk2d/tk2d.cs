// Stand-in for 2D Toolkit (tk2d): sprite animator, text mesh, clipped sprite
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClip { get; private set; }
    public bool Playing { get; private set; }

    public void Play(string clip)
    {
        CurrentClip = clip;
        Playing = true;
    }

    // replays the current clip
    public void Play()
    {
        Playing = true;
    }

    public void StopAndResetFrame()
    {
        Playing = false;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}

public class tk2dClippedSprite : MonoBehaviour
{
    public Rect ClipRect;
}
