// Stand-in for DOTween (Demigiant): DOScale and DOLocalMoveY tweens that really run, advancing once a
// frame after the scripts' Updates (scaled time, or unscaled after SetUpdate(true)), linearly from the
// value at their first step to the end value over the duration; a tween whose transform is destroyed
// stops.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal Transform target;
        internal float duration;
        internal float elapsed;
        internal bool isIndependentUpdate;
        bool started;

        /// <summary>Reads the start value (DOTween does so at the tween's first step, not at creation).</summary>
        internal abstract void Startup();

        /// <summary>Sets the target to the value at fraction <paramref name="t"/> (0..1) of the way.</summary>
        internal abstract void Apply(float t);

        /// <summary>One frame's step; false once the tween is over.</summary>
        internal bool Step()
        {
            if (target == null) return false;
            if (!started)
            {
                Startup();
                started = true;
            }
            elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = duration <= 0f || elapsed >= duration ? 1f : elapsed / duration;
            Apply(t);
            return t < 1f;
        }
    }

    public abstract class Tweener : Tween { }

    sealed class ScaleTweener : Tweener
    {
        Vector3 from;
        readonly Vector3 to;

        internal ScaleTweener(Vector3 endValue) => to = endValue;

        internal override void Startup() => from = target.localScale;

        internal override void Apply(float t) => target.localScale = from + (to - from) * t;
    }

    sealed class LocalMoveYTweener : Tweener
    {
        float from;
        readonly float to;
        readonly bool snapping;

        internal LocalMoveYTweener(float endValue, bool snapping)
        {
            to = endValue;
            this.snapping = snapping;
        }

        internal override void Startup() => from = target.localPosition.y;

        // Only y is tweened: x and z are read afresh each step, as DOTween's axis constraint does.
        internal override void Apply(float t)
        {
            Vector3 p = target.localPosition;
            p.y = from + (to - from) * t;
            if (snapping) p.y = (float)System.Math.Round(p.y);
            target.localPosition = p;
        }
    }

    /// <summary>The running tweens, stepped in creation order on the engine's LateTick.</summary>
    static class TweenRunner
    {
        static readonly List<Tween> active = new List<Tween>();

        internal static T Start<T>(T tween, Transform target, float duration) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            active.Add(tween);
            // The engine's Reset drops its LateTick subscribers, so subscribe again on each new tween.
            Engine.LateTick -= Tick;
            Engine.LateTick += Tick;
            return tween;
        }

        static void Tick()
        {
            foreach (Tween t in active.ToArray())
                if (!t.Step()) active.Remove(t);
            if (active.Count == 0) Engine.LateTick -= Tick;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            TweenRunner.Start(new ScaleTweener(endValue), target, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            TweenRunner.Start(new LocalMoveYTweener(endValue, snapping), target, duration);
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>True: the tween runs on unscaled time (it still moves while the game is paused).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
    }
}
