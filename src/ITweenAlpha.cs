/*
 * Fades the alpha of every Image and Text under its GameObject with DOTween and reports progress
 * to delegates set from Lua, passing the GameObject as the argument. PlayForward starts one tween
 * per graphic, and shared counters turn the per-tween update and completion callbacks into single
 * notifications. Awake must run before PlayForward, since it creates the list the tweens are
 * counted against.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using SLua;

	[CustomLuaClass]
	public class ITweenAlpha : MonoBehaviour
	{
		public delegate void onLuaFuncDelegate();
		public delegate void onLuaFuncDelegateWithParam(GameObject go);
		/// <summary>
		/// Each instance's Awake overwrites this, so it holds whichever instance awoke last.
		/// </summary>
		public static GameObject current;
		[Range(0f, 1f)]
		public float from = 1.0f;
		[Range(0f, 1f)]
		public float to = 1.0f;
		public float duration = 1.0f;
		public float delay = 0.0f;
		[HideInInspector]
		public onLuaFuncDelegateWithParam onUpdateCallback;
		[HideInInspector]
		public onLuaFuncDelegateWithParam onFinished;
		Vector3 m_beginPos;
		Vector3 m_beginRot;
		Vector3 m_beginScale;
        Image[] m_imgs;
        Text[] m_txts;
        int m_tmpUpdateCnt;
        int m_tmpFinishCnt;
        public void SetOnUpdate(onLuaFuncDelegateWithParam del)
		{
			onUpdateCallback = del;
		}
        List<Object> m_lstObj;
        void Awake()
		{
			current = gameObject;
			m_beginPos = transform.localPosition;
			m_beginRot = transform.localEulerAngles;
			m_beginScale = transform.localScale;
            m_lstObj = new List<Object>();
        }
		public void ResetToBeginning()
		{
			transform.localPosition = m_beginPos;
			transform.localEulerAngles = m_beginRot;
			transform.localScale = m_beginScale;
            // Only Image alpha is reset, instantly to 1 through a zero-duration fade; Texts keep
            // their current alpha.
            if(m_imgs != null && m_imgs.Length > 0)
            {
                for(int i=0;i< m_imgs.Length;i++)
                {
                    DOTweenModuleUI.DOFade(m_imgs[i], 1.0f, 0.0f);
                }
            }
        }
        public void PlayForward()
        {
            // Components are collected again on each call, so graphics added since the last play
            // are included. If none are found, no tween starts and neither callback fires.
            m_imgs = gameObject.GetComponentsInChildren<Image>();
            m_txts = gameObject.GetComponentsInChildren<Text>();
            m_lstObj.Clear();
            m_lstObj.AddRange(m_imgs);
            m_lstObj.AddRange(m_txts);
            m_tmpFinishCnt = 0;
            m_tmpUpdateCnt = 0;

            for(int i=0;i<m_lstObj.Count;i++)
            {
                if((m_lstObj[i] as Image) != null)
                {
                    Image img = m_lstObj[i] as Image;
                    // The zero-duration fade snaps each Image to from first; Texts get no such
                    // step and fade from their current alpha.
                    DOTweenModuleUI.DOFade(img, from, 0.0f);
                    var tweener = DOTweenModuleUI.DOFade(img, to, duration).SetEase(Ease.Linear);
                    tweener.onUpdate = SingleUpdate;
                    tweener.onComplete = SingleFinish;
                }
                else
                {
                    Text txt = m_lstObj[i] as Text;
                    var tweener = DOTweenModuleUI.DOFade(txt, to, duration).SetEase(Ease.Linear);
                    tweener.onUpdate = SingleUpdate;
                    tweener.onComplete = SingleFinish;
                }

            }
        }
        public void SingleUpdate()
        {
            // The counter adds up update calls across all tweens and is reset only by PlayForward.
            // The callback therefore fires once, when the total equals the graphic count; with
            // three graphics, that is on the third update call overall.
            m_tmpUpdateCnt += 1;
            if(m_tmpUpdateCnt == m_lstObj.Count)
            {
                OnLuaSetUpdate();
            }
        }
        public void SingleFinish()
        {
            m_tmpFinishCnt += 1;
            // onFinished fires after the last of the tweens completes.
            if(m_tmpFinishCnt == m_lstObj.Count)
            {
                OnAnimationEnd();
            }
        }
		public void PlayForward(Hashtable tb)
		{
			iTween.FadeTo(gameObject, tb);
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
