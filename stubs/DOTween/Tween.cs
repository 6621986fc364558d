// Stand-in for DOTween's tween types (DG.Tweening.Tween, Tweener, Sequence, TweenCallback): a tween
// holds its target, timing, ease, loops and callback; TweenRunner advances it once per frame.
// A Sequence plays its appended tweens one after another; its own ease and loops are not simulated.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool active = true;
        internal bool isComplete;
        internal float elapsed;

        internal abstract float Duration { get; }
        internal abstract void Goto(float time);
        internal virtual bool TargetGone { get { return target is UnityEngine.Object o && !o; } }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : Duration * loops; } }

        // Moves to a time counted from the start of the delay; completes once the end is reached.
        internal void Seek(float time)
        {
            if (isComplete || time < delay) return;
            float full = FullDuration;
            Goto(Math.Min(time - delay, full));
            if (time - delay >= full)
            {
                isComplete = true;
                if (onComplete != null) onComplete();
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly float m_duration;
        private readonly Func<Action<float>> m_startup;
        private Action<float> m_apply;

        // startup runs at the first update after the delay, reads the start value and returns the
        // setter for an eased position (0 = start, 1 = end).
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            m_duration = duration;
            m_startup = startup;
            TweenRunner.Add(this);
        }

        internal override float Duration { get { return m_duration; } }

        internal override void Goto(float time)
        {
            if (m_apply == null) m_apply = m_startup();
            if (m_duration <= 0)
            {
                m_apply(1f);
                return;
            }
            int loop = (int)(time / m_duration);
            float pos = time - loop * m_duration;
            if (time >= FullDuration)
            {
                loop = loops - 1;
                pos = m_duration;
            }
            float x = pos / m_duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) x = 1f - x;
            m_apply(Evaluate(ease, x));
        }

        internal static Tweener Create<T>(object target, float duration, Func<T> getter, Action<T> setter, Func<T, T> endFrom, Func<T, T, float, T> lerp)
        {
            return new Tweener(target, duration, () =>
            {
                T from = getter();
                T to = endFrom(from);
                return k => setter(lerp(from, to, k));
            });
        }

        internal static float Lerp(float a, float b, float k) { return a + (b - a) * k; }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }
        internal static Color Lerp(Color a, Color b, float k) { return new Color(Lerp(a.r, b.r, k), Lerp(a.g, b.g, k), Lerp(a.b, b.b, k), Lerp(a.a, b.a, k)); }

        // Penner equations as DOTween uses them (back overshoot 1.70158).
        static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> m_tweens = new List<Tween>();
        private readonly List<float> m_starts = new List<float>();

        internal Sequence() { TweenRunner.Add(this); }

        internal override float Duration
        {
            get
            {
                float d = 0f;
                foreach (Tween t in m_tweens) d += t.delay + t.FullDuration;
                return d;
            }
        }

        internal void Append(Tween t)
        {
            TweenRunner.Remove(t);
            m_starts.Add(Duration);
            m_tweens.Add(t);
        }

        internal override void Goto(float time)
        {
            for (int i = 0; i < m_tweens.Count && m_starts[i] <= time; i++) m_tweens[i].Seek(time - m_starts[i]);
        }

        internal override bool TargetGone { get { return m_tweens.Exists(t => t.TargetGone); } }
    }

    // What TweenExtensions.WaitForCompletion yields: the coroutine waits until the tween completes or is killed.
    internal sealed class TweenCompletionWait : YieldInstruction
    {
        private readonly Tween m_tween;

        internal TweenCompletionWait(Tween tween) { m_tween = tween; }

        internal override bool KeepWaiting { get { return m_tween.active && !m_tween.isComplete; } }
    }
}
