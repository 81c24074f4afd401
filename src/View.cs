using UnityEngine;
using FruitGarden;

namespace PribeZa.UI
{
    /// <summary>
    /// A scene script that takes messages.
    /// </summary>
    public class View : MonoBehaviour, IView
    {
        public virtual void OnMessage(IMessage message) { }

        protected SDKManager SDKMgr
        {
            get { return AppFacade.Instance.GetManager<SDKManager>("SDKManager"); }
        }
    }
}
