// Stand-in for DOTween's UI module (DOTweenModuleUI): RectTransform anchor and Image fade/fill tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        /// <summary>
        /// DOTween's DOAnchorPos, DOAnchorPosX and DOAnchorPosY also take an optional snapping
        /// argument; these take none.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Tweener.Create<Vector3>(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () => target.anchoredPosition.x, x => { Vector2 p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () => target.anchoredPosition.y, y => { Vector2 p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, s => endValue, Tweener.Lerp);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Mathf.Clamp01(endValue);
            return Tweener.Create(target, duration, () => target.fillAmount, f => target.fillAmount = f, s => endValue, Tweener.Lerp);
        }
    }
}
