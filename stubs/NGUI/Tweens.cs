// Stand-in for NGUI's tweens, run in unscaled time so they play while paused
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float factor;   // 0 at from, 1 at to
    int dir;        // 1 forward, -1 reverse, 0 idle

    public void Play(bool forward)
    {
        dir = forward ? 1 : -1;
        enabled = true;
    }

    public void PlayReverse()
    {
        Play(false);
    }

    protected void Update()
    {
        if (dir == 0) return;
        // This stub always runs in unscaled time and linearly, while NGUI's UITweener follows its
        // ignoreTimeScale flag and its animation curve.
        factor += duration > 0f ? dir * Time.unscaledDeltaTime / duration : dir;
        if (factor >= 1f || factor <= 0f)
        {
            factor = dir > 0 ? 1f : 0f;
            dir = 0;
        }
        Sample(factor);
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float value = 1f;

    protected override void Sample(float f)
    {
        value = from + (to - from) * f;
    }
}
