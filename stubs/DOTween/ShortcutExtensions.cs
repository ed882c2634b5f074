// Stands in for DOTween's Transform shortcuts.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, endValue, snapping, () => target.localPosition, v => target.localPosition = v);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, new Vector3(endValue, 0f, 0f), snapping, () => target.localPosition,
                v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, new Vector3(0f, endValue, 0f), snapping, () => target.localPosition,
                v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, Vector3.one * endValue, false, () => target.localScale, v => target.localScale = v);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Make(target, duration, new Vector3(0f, endValue, 0f), false, () => target.localScale,
                v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Tweener t = Make(target, duration, endValue, false, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v));
            t.angles = true;
            return t;
        }

        // pathMode only sets the facing, which nothing here uses
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution = 10)
        {
            // Here pathType and pathMode must be passed, while DOTween's DOPath gives them
            // defaults (Linear, Full3D) and also takes a gizmo colour.
            Tweener t = Make(target, duration, Vector3.zero, false, () => target.position, v => target.position = v);
            t.waypoints = (Vector3[])path.Clone();
            t.pathType = pathType;
            t.resolution = resolution;
            return t;
        }

        static Tweener Make(Transform target, float duration, Vector3 end, bool snap, Func<Vector3> get, Action<Vector3> set)
        {
            return DOTween.Add(new Tweener { target = target, duration = duration, end = end, snap = snap, get = get, set = set });
        }
    }
}
