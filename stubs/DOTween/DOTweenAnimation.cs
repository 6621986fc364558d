// Stand-in for DOTween Pro's DOTweenAnimation component: one tween described by its public fields,
// played on Start when autoPlay is set and controlled by DOPlay/DOPause. Move/LocalMove/Rotate/
// LocalRotate/Scale act on this transform with endValueV3, Fade on this object's Graphic or
// SpriteRenderer with endValueFloat.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale, Fade }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool isRelative;
        public bool autoPlay = true;

        private Tween m_tween;

        void Start()
        {
            if (autoPlay) DOPlay();
        }

        public void DOPlay()
        {
            if (m_tween == null) m_tween = CreateTween();
            if (m_tween != null) m_tween.Play();
        }

        public void DOPause()
        {
            if (m_tween != null) m_tween.isPlaying = false;
        }

        Tweener CreateTween()
        {
            Transform t = transform;
            Tweener tween = null;
            switch (animationType)
            {
                case AnimationType.Move:
                    tween = Tweener.Create(t, duration, () => t.position, v => t.position = v, End, Tweener.Lerp);
                    break;
                case AnimationType.LocalMove:
                    tween = Tweener.Create(t, duration, () => t.localPosition, v => t.localPosition = v, End, Tweener.Lerp);
                    break;
                case AnimationType.Rotate:
                    tween = Tweener.Create(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, s => isRelative ? s + endValueV3 : ShortcutExtensions.RotationEnd(s, endValueV3, RotateMode.Fast), Tweener.Lerp);
                    break;
                case AnimationType.LocalRotate:
                    tween = Tweener.Create(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, s => isRelative ? s + endValueV3 : ShortcutExtensions.RotationEnd(s, endValueV3, RotateMode.Fast), Tweener.Lerp);
                    break;
                case AnimationType.Scale:
                    tween = Tweener.Create(t, duration, () => t.localScale, v => t.localScale = v, End, Tweener.Lerp);
                    break;
                case AnimationType.Fade:
                    Graphic g = GetComponent<Graphic>();
                    SpriteRenderer sr = GetComponent<SpriteRenderer>();
                    if (g) tween = Tweener.Create(g, duration, () => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; }, s => isRelative ? s + endValueFloat : endValueFloat, Tweener.Lerp);
                    else if (sr) tween = Tweener.Create(sr, duration, () => sr.color.a, a => { Color c = sr.color; c.a = a; sr.color = c; }, s => isRelative ? s + endValueFloat : endValueFloat, Tweener.Lerp);
                    break;
            }
            if (tween != null) tween.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType);
            return tween;
        }

        Vector3 End(Vector3 start) { return isRelative ? start + endValueV3 : endValueV3; }
    }
}
