// Stand-in for DOTween (DG.Tweening): tweens move their target over their duration on the player's simulated time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Headless;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public TPlugOptions plugOptions;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct PathOptions { internal bool isClosedPath, lookAt; }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path { }
}

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, OutCubic, OutQuart }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D }
    public enum AxisConstraint { None = 0 }

    // DOTweenPro's path component; src only declares a field of this type.
    public class DOTweenPath : MonoBehaviour { }

    // A tween: begin() reads the start value on its first tick, apply(k) sets the value at fraction k (linear for every Ease).
    public class Tween
    {
        internal object id;
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal bool started, paused, relative;
        internal Action begin;
        internal Action<float> apply;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween() { Player.Tick += Update; }

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target is not null && t.target == null) { tweens.Remove(t); continue; }
                if (t.paused) continue;
                if (!t.started) { t.started = true; t.begin(); }
                t.elapsed += Time.deltaTime;
                bool done = t.elapsed >= t.duration;
                t.apply(done ? 1f : t.elapsed / t.duration);
                if (done) tweens.Remove(t);
            }
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new TweenerCore<float, float, FloatOptions> { duration = duration };
            float from = 0;
            t.begin = () => { from = getter(); if (t.relative) endValue += from; };
            t.apply = k => setter(from + (endValue - from) * k);
            return Add(t);
        }

        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (Tween t in tweens)
                if (!t.paused && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))) { t.paused = true; n++; }
            return n;
        }
    }

    public static class ShortcutExtensions
    {
        // Tweens the Vector3 get/set reads and writes from its value at start to end.
        static TweenerCore<Vector3, Vector3, VectorOptions> Vec(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions> { target = target, duration = duration };
            Vector3 from = default;
            t.begin = () => { from = get(); if (t.relative) end += from; };
            t.apply = k => set(Vector3.Lerp(from, end, k));
            return DOTween.Add(t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored here, unlike DOTween, which rounds the values to whole numbers
            // when it is true.
            return Vec(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.position, v => { Vector3 p = target.position; p.y = v.y; target.position = p; }, new Vector3(0, endValue, 0), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.localPosition, v => { Vector3 p = target.localPosition; p.y = v.y; target.localPosition = p; }, new Vector3(0, endValue, 0), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Moves along straight lines from the start position through the waypoints (back to the start if closed), at even speed.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathType, pathMode and resolution are ignored, so a CatmullRom path is walked as
            // straight segments here, unlike DOTween, which curves through the waypoints.
            var t = new TweenerCore<Vector3, Path, PathOptions> { target = target, duration = duration };
            var pts = new List<Vector3>();
            var lens = new List<float>();
            float total = 0;
            t.begin = () =>
            {
                pts.Add(target.position);
                pts.AddRange(path);
                if (t.plugOptions.isClosedPath) pts.Add(target.position);
                for (int i = 1; i < pts.Count; i++) { lens.Add(Vector3.Distance(pts[i - 1], pts[i])); total += lens[i - 1]; }
            };
            t.apply = k =>
            {
                float d = k * total;
                int i = 0;
                while (i < lens.Count - 1 && d > lens[i]) d -= lens[i++];
                Vector3 p = Vector3.Lerp(pts[i], pts[i + 1], lens[i] > 0 ? d / lens[i] : 1f);
                if (t.plugOptions.lookAt && p != target.position) target.LookAt(p);
                target.position = p;
            };
            return DOTween.Add(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored, so every tween here runs linearly, unlike DOTween, which applies
        /// the given ease (OutQuad by default).
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        public static T SetId<T>(this T t, object objectId) where T : Tween { t.id = objectId; return t; }

        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }

        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            // lockPosition and lockRotation are ignored here, unlike DOTween, which locks the
            // given axes.
            t.plugOptions.isClosedPath = closePath;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            t.plugOptions.lookAt = true;
            return t;
        }
    }
}
