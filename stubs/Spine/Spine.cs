// Stand-in for spine-unity: SkeletonAnimation with its skeleton and state
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public Skeleton skeleton = new Skeleton();
    public AnimationState state = new AnimationState();
    public string AnimationName { get; set; }
}

public class Skeleton
{
    public bool flipX, flipY;
    public float r = 1f, g = 1f, b = 1f, a = 1f;

    public void SetColor(Color color)
    {
        r = color.r;
        g = color.g;
        b = color.b;
        a = color.a;
    }
}

public class AnimationState
{
    // animation name playing on each track
    public Dictionary<int, string> tracks = new Dictionary<int, string>();

    /// <summary>
    /// Only records the name: loop is ignored, and no TrackEntry is returned as in spine-unity.
    /// </summary>
    public void SetAnimation(int trackIndex, string name, bool loop)
    {
        tracks[trackIndex] = name;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class SpineAnimation : Attribute
{
}
