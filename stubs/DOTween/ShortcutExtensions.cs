// Stand-in for DOTween's ShortcutExtensions: Transform tweens and control of the tweens of a target.
// snapping is accepted and ignored (the scripts only pass false); so is DOLocalRotate's mode (the
// scripts only pass FastBeyond360, which goes straight to the given angles).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // A tween belongs to a component when its target is that component or that component's transform.
        static void Each(Component target, System.Action<Tween> action)
        {
            foreach (Tween t in TweenRunner.All())
                if (t.target == (object)target || t.target == (object)target.transform) action(t);
        }

        /// <summary>
        /// These return nothing and DOKill takes no complete argument, whereas DOTween's versions
        /// return how many tweens they affected. Matching the component's transform too means an
        /// Image's DOKill also stops tweens on its Transform, which DOTween's exact-target match
        /// would leave running.
        /// </summary>
        public static void DOKill(this Component target) { Each(target, TweenRunner.Kill); }

        public static void DOPause(this Component target) { Each(target, t => t.isPlaying = false); }

        public static void DOPlay(this Component target) { Each(target, t => t.isPlaying = true); }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () => target.localPosition, v => target.localPosition = v, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () => target.localPosition.z, z => { Vector3 p = target.localPosition; p.z = z; target.localPosition = p; }, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return Tweener.Create(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create(target, duration, () => target.localScale, v => target.localScale = v, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () => target.localScale.x, x => { Vector3 v = target.localScale; v.x = x; target.localScale = v; }, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () => target.localScale.y, y => { Vector3 v = target.localScale; v.y = y; target.localScale = v; }, s => endValue, Tweener.Lerp);
        }
    }
}
