// Stand-in for DOTween Pro's DOTweenAnimation component: a tween set up in the inspector
// (what it animates, the end value, the duration, the ease) that CreateTween builds on this
// object and the DO* methods control.
using UnityEngine;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale }

    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType = DOTweenAnimationType.Scale;
        public Vector3 endValueV3 = Vector3.one;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        Tween tween;

        public void CreateTween()
        {
            Transform t = transform;
            switch (animationType)
            {
                case DOTweenAnimationType.Move: tween = t.DOMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalMove: tween = t.DOLocalMove(endValueV3, duration); break;
                case DOTweenAnimationType.Rotate: tween = t.DORotate(endValueV3, duration); break;
                case DOTweenAnimationType.Scale: tween = t.DOScale(endValueV3, duration); break;
                default: return;
            }
            tween.SetTarget(this).SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType).Pause();
        }

        public void DOKill() { DOTween.Kill(this); tween = null; }
        public void DOPause() { if (tween != null) tween.Pause(); }
        public void DOPlayForward() { if (tween != null) tween.Play(); }
        public void DORestart() { if (tween != null) tween.Restart(); }
    }
}
