using System;
using System.Collections.Generic;
using UnityEngine;

namespace PribeZa.UI
{
    public enum UIType { Normal }
    public enum UIMode { DoNothing }
    public enum UICollider { None }

    /// <summary>
    /// Base of the UI pages. One page of each class is kept; its view is loaded from Resources the
    /// first time it is shown.
    /// </summary>
    public class TTUIPage
    {
        private static Dictionary<Type, TTUIPage> m_AllPages = new Dictionary<Type, TTUIPage>();

        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        /// <summary>
        /// The values used ask for nothing more to happen when the page shows.
        /// </summary>
        public TTUIPage(UIType type, UIMode mode, UICollider collider) { }

        public virtual void Awake(GameObject go) { }

        public virtual void Active()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void Refresh() { }

        public static void ShowPage<T>() where T : TTUIPage, new()
        {
            if (!m_AllPages.TryGetValue(typeof(T), out TTUIPage page))
            {
                page = new T();
                m_AllPages[typeof(T)] = page;
                page.gameObject = Resources.Load<GameObject>("UI/" + typeof(T).Name);
                page.Awake(page.gameObject);
            }
            page.Active();
            page.Refresh();
        }
    }
}
