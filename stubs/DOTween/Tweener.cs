// Stands in for DOTween's Tweener: moves one Transform value, or along a path.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Tweener : Tween
    {
        internal Transform target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 end;
        internal bool snap, angles;
        internal Vector3[] waypoints;
        internal PathType pathType;
        internal int resolution;
        Vector3 from, change;
        List<Vector3> pts;
        float[] lens;

        internal override bool Dead()
        {
            return target == null;
        }

        // captures the start value when the tween starts
        internal override void Startup()
        {
            from = get();
            change = relative ? end : end - from;
            if (angles) // shortest turn, as DORotate's fast mode
                change = new Vector3(Wrap(change.x), Wrap(change.y), Wrap(change.z));
            if (waypoints == null)
                return;
            pts = new List<Vector3> { from };
            foreach (Vector3 w in waypoints)
                pts.Add(relative ? from + w : w);
            if (pathType == PathType.CatmullRom)
                pts = Spline(pts, Math.Max(resolution, 1));
            lens = new float[pts.Count];
            for (int i = 1; i < pts.Count; i++)
                lens[i] = lens[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
        }

        internal override void Apply(float e, int loop)
        {
            Vector3 v = pts == null ? from + change * e : PathAt(e);
            if (snap)
                v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
            set(v);
        }

        // constant speed along the polyline
        Vector3 PathAt(float e)
        {
            int i = 1, last = pts.Count - 1;
            float d = e * lens[last];
            while (i < last && d > lens[i])
                i++;
            if (last == 0)
                return from;
            float seg = lens[i] - lens[i - 1];
            return Vector3.Lerp(pts[i - 1], pts[i], seg > 0f ? (d - lens[i - 1]) / seg : 1f);
        }

        // Catmull-Rom through the points, res samples a segment
        static List<Vector3> Spline(List<Vector3> p, int res)
        {
            List<Vector3> o = new List<Vector3> { p[0] };
            int n = p.Count;
            for (int i = 0; i < n - 1; i++)
            {
                Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], d = p[Math.Min(i + 2, n - 1)];
                for (int s = 1; s <= res; s++)
                {
                    float u = (float)s / res;
                    o.Add((b * 2f + (c - a) * u + (a * 2f - b * 5f + c * 4f - d) * (u * u)
                        + (b * 3f - a - c * 3f + d) * (u * u * u)) * 0.5f);
                }
            }
            return o;
        }

        static float Wrap(float a)
        {
            a %= 360f;
            return a > 180f ? a - 360f : a < -180f ? a + 360f : a;
        }
    }
}
