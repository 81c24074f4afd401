using System;
using UnityEngine;
using DG.Tweening;
using FruitGarden;

namespace PribeZa.UI
{
    /// <summary>
    /// A page that takes messages and closes with a shrink transition.
    /// </summary>
    public class GamePage : TTUIPage, IView
    {
        public GamePage(UIType type, UIMode mode, UICollider collider) : base(type, mode, collider) { }

        public virtual void OnMessage(IMessage message) { }

        /// <summary>
        /// Shrinks the view to nothing, then puts its scale back and calls back.
        /// </summary>
        protected void onHide(RectTransform target, Action callback)
        {
            target.DOScale(0f, 0.2f).OnComplete(() =>
            {
                target.localScale = new Vector3(1f, 1f, 1f);
                callback();
            });
        }
    }
}
