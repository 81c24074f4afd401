// Stand-in for the DOTween tweening library, which runs inside the Unity engine: only the members that
// this project calls. A tween waits until the host lets time pass with DOTween.CompleteAll, then takes
// its end value and calls back.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static List<TweenerCore> m_Playing = new List<TweenerCore>();

        /// <summary>
        /// Ends every tween that is playing now.
        /// </summary>
        public static void CompleteAll()
        {
            TweenerCore[] tweens = m_Playing.ToArray();
            m_Playing.Clear();
            foreach (TweenerCore tween in tweens)
            {
                tween.Complete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore DOScale(this Transform target, float endValue, float duration)
        {
            return new TweenerCore(() => target.localScale = new Vector3(endValue, endValue, endValue));
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore
    {
        private Action m_End;

        internal TweenerCore(Action end)
        {
            m_End = end;
            DOTween.m_Playing.Add(this);
        }

        public TweenerCore OnComplete(Action callback)
        {
            m_End += callback;
            return this;
        }

        internal void Complete()
        {
            m_End();
        }
    }
}
