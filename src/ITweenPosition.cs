/*
 * Moves its GameObject's local position from from to to with DOTween, either linearly or along an
 * AnimationCurve, after an optional delay. It relays update, completion and kill events to
 * delegates set from Lua, passing the GameObject as the argument. Awake records the starting
 * transform for ResetToBeginning, and DoMoveWithReturnValue offers a separate world-space move on
 * any Transform.
 */
using UnityEngine;
using DG.Tweening;
using SLua;

	[CustomLuaClass]
	public class ITweenPosition : MonoBehaviour
	{
		public delegate void onLuaFuncDelegate();
		public delegate void onLuaFuncDelegateWithParam(GameObject go);
		/// <summary>
		/// Each instance's Awake overwrites this, so it holds whichever instance awoke last.
		/// </summary>
		public static GameObject current;
		public AnimationCurve curve;
		public Vector3 from;
		public Vector3 to;
		public float duration = 1.0f;
		public float delay = 0.0f;
		[HideInInspector]
		public onLuaFuncDelegateWithParam onUpdateCallback;
		[HideInInspector]
		public onLuaFuncDelegateWithParam onFinished;
        [HideInInspector]
        public onLuaFuncDelegateWithParam onKilled;
        Vector3 m_beginPos;
        Vector3 m_beginRot;
        Vector3 m_beginScale;
		public void SetOnUpdate(onLuaFuncDelegateWithParam del)
		{
			onUpdateCallback = del;
		}
		public void SetOnComplete(onLuaFuncDelegateWithParam del)
		{
			onFinished = del;
		}
        public void SetOnKill(onLuaFuncDelegateWithParam del)
        {
            onKilled = del;
        }
        void Awake()
		{
			current = gameObject;
            m_beginPos = transform.localPosition;
            m_beginRot = transform.localEulerAngles;
            m_beginScale = transform.localScale;
        }
        public void ResetToBeginning()
		{
            transform.localPosition = m_beginPos;
            transform.localEulerAngles = m_beginRot;
            transform.localScale = m_beginScale;
        }
        /// <summary>
        /// The duration parameter hides the duration field here. type is cast directly to DOTween's
        /// Ease enum, so it must be one of that enum's integer values. The tweener is returned so
        /// the caller can control it, and only this path hooks onKill.
        /// </summary>
        public Tweener DoMoveWithReturnValue(Transform target, Vector3 endValue,float duration,int type)
        {
            Tweener tweener = target.DOMove(endValue,duration);
            tweener.SetEase((Ease)type);
            tweener.onUpdate = OnLuaSetUpdate;
            tweener.onComplete = OnAnimationEnd;
            tweener.onKill = OnKill;
            return tweener;
        }
		public void PlayForward()
		{
            // Snaps to from before tweening, so the move always starts there rather than at the
            // current position.
            transform.localPosition = from;
            RectTransform rt = GetComponent<RectTransform>();
            Tweener t ;
            if (rt == null)
            {
                t = transform.DOLocalMove(to, duration);
            }
            else
            {
                t = rt.DOLocalMove(to, duration);
            }
            // The delay is an interval at the head of a sequence, and the callbacks sit on the
            // sequence, so completion fires after delay plus duration.
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(delay);
            seq.Append(t.SetEase(Ease.Linear));
            seq.onUpdate = OnLuaSetUpdate;
            seq.onComplete = OnAnimationEnd;
            seq.Play();
        }
        public void PlayDefinedCurve()
        {
            transform.localPosition = from;
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(delay);
            RectTransform rt = GetComponent<RectTransform>();
            Tweener t;
            if (rt == null)
            {
                t = transform.DOLocalMove(to, duration);
            }
            else
            {
                t = rt.DOLocalMove(to, duration);
            }
            // Eases with the curve field instead of Ease.Linear; otherwise this matches
            // PlayForward.
            seq.Append(t.SetEase(curve));

            seq.onUpdate = OnLuaSetUpdate;
            seq.onComplete = OnAnimationEnd;
            seq.Play();
        }

        void OnKill()
        {
            if(onKilled != null)
            {
                onKilled(gameObject);
            }
        }
        void OnAnimationEnd()
		{
            if (onFinished != null)
            {
                onFinished(gameObject);
            }
		}
		void OnLuaSetUpdate()
		{
			if (onUpdateCallback != null)
			{
				onUpdateCallback(gameObject);
			}
		}
	}
