// Stand-in for DOTween Pro's DOTweenAnimation component: one tween described by its public fields,
// played on Start when autoPlay is set and controlled by DOPlay/DOPause. LocalMove and LocalRotate
// act on this transform with endValueV3.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { None, LocalMove, LocalRotate }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1f;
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
                case AnimationType.LocalMove:
                    tween = Tweener.Create(t, duration, () => t.localPosition, v => t.localPosition = v, s => isRelative ? s + endValueV3 : endValueV3, Tweener.Lerp);
                    break;
                case AnimationType.LocalRotate:
                    tween = Tweener.Create(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, s => isRelative ? s + endValueV3 : endValueV3, Tweener.Lerp);
                    break;
            }
            if (tween != null) tween.SetLoops(loops, loopType);
            return tween;
        }
    }
}
