// Stand-in for DOTween's tween manager: the live tweens, advanced by the engine host once per frame.
using System.Collections.Generic;

namespace DG.Tweening
{
    internal static class TweenRunner
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();

        internal static void Add(Tween t) { s_tweens.Add(t); }

        internal static void Remove(Tween t) { s_tweens.Remove(t); }

        internal static List<Tween> All() { return new List<Tween>(s_tweens); }

        // Called by the host after the scripts' Update and coroutines, with Time.deltaTime.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in All())
            {
                if (!t.active) continue;
                if (t.TargetGone)
                {
                    Kill(t);
                    continue;
                }
                if (!t.isPlaying || deltaTime <= 0f) continue;
                t.elapsed += deltaTime;
                t.Seek(t.elapsed);
                if (t.isComplete) Kill(t);
            }
        }

        internal static void Kill(Tween t)
        {
            if (!t.active) return;
            t.active = false;
            Remove(t);
        }

        internal static void Reset()
        {
            foreach (Tween t in s_tweens) t.active = false;
            s_tweens.Clear();
        }
    }
}
