/*
 * Provides a message bus keyed by name and a registry of shared managers. Views register with
 * Controller.Instance under message names. AppFacade.SendMessageCommand wraps a name and body in a
 * Message, and the controller then calls OnMessage on each view registered under that name, at
 * once and in the order they registered. Managers are stored under string keys and are cast to the
 * requested type when fetched.
 */
using System.Collections.Generic;

namespace FruitGarden
{
    public interface IMessage
    {
        string Name { get; }
        object Body { get; }
    }

    public class Message : IMessage
    {
        public Message(string name, object body)
        {
            Name = name;
            Body = body;
        }

        public string Name { get; private set; }
        public object Body { get; private set; }
    }

    public interface IView
    {
        void OnMessage(IMessage message);
    }

    /// <summary>
    /// Hands each message to every view registered for its name, shown or not.
    /// </summary>
    public class Controller
    {
        public static readonly Controller Instance = new Controller();

        /// <summary>
        /// A view registered twice under one name appears twice in the list and gets each message
        /// twice; nothing here removes an entry.
        /// </summary>
        private Dictionary<string, List<IView>> m_Views = new Dictionary<string, List<IView>>();

        public void RegisterViewCommand(IView view, string[] names)
        {
            foreach (string name in names)
            {
                if (!m_Views.TryGetValue(name, out List<IView> views))
                {
                    m_Views[name] = views = new List<IView>();
                }
                views.Add(view);
            }
        }

        public void ExecuteCommand(IMessage message)
        {
            // A message whose name no view registered is dropped without notice.
            if (m_Views.TryGetValue(message.Name, out List<IView> views))
            {
                // Loops over a copy, so a view that registers during OnMessage doesn't break the
                // loop; that new view misses the current message.
                foreach (IView view in views.ToArray())
                {
                    view.OnMessage(message);
                }
            }
        }
    }

    public class AppFacade
    {
        public static readonly AppFacade Instance = new AppFacade();

        private Dictionary<string, object> m_Managers = new Dictionary<string, object>();

        public void AddManager(string name, object manager)
        {
            // Adding under a name already in use replaces the earlier manager.
            m_Managers[name] = manager;
        }

        public T GetManager<T>(string name)
        {
            // An unknown name throws KeyNotFoundException, and a T that doesn't match the stored
            // object throws InvalidCastException.
            return (T)m_Managers[name];
        }

        public void SendMessageCommand(string name, object body)
        {
            Controller.Instance.ExecuteCommand(new Message(name, body));
        }
    }
}
