// Stand-in for DOTween's static entry class: empty sequences and generic colour tweens.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Tweener.Create(null, duration, () => getter(), c => setter(c), s => endValue, Tweener.Lerp);
        }
    }
}
