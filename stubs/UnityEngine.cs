// Stand-in for the Unity engine, which runs only inside the editor or a player build: only the members
// that this project calls. Prefabs and art are not in the project: Resources.Load gives a blank
// placeholder named by its path, Transform.Find makes a child that is not there yet, and GetComponent
// adds a component that is not there yet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The components of type T whose objects are active in the hierarchy.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Transforms are not in the component lists, so this finds none for
            // FindObjectsOfType<Transform>, unlike Unity, which returns every active Transform.
            return GameObject.m_All.Where(go => go.activeInHierarchy).SelectMany(go => go.m_Components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> m_All = new List<GameObject>();
        internal List<Component> m_Components = new List<Component>();

        public readonly RectTransform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this, name = name };
            m_All.Add(this);
        }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Turning an object off calls no OnDisable, and turning it on notifies only this object's
        /// own components and not its children's. Unity does both.
        /// </summary>
        public void SetActive(bool value)
        {
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling)
            {
                foreach (Component component in m_Components.ToArray())
                {
                    component.SendMessage("OnEnable");
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            m_Components.Add(component);
            // Awake runs even on an inactive object, and OnEnable depends on activeSelf alone.
            // Unity waits for the object to be active in the hierarchy before calling either.
            component.SendMessage("Awake");
            if (activeSelf)
            {
                component.SendMessage("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() where T : Component, new()
        {
            return TryGetComponent(out T component) ? component : AddComponent<T>();
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = m_Components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component, new()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Calls the script's own method of that name, public or not, as the engine calls Awake and OnEnable.
        /// </summary>
        internal void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            method?.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        internal Transform parent;
        private List<Transform> m_Children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string childName in path.Split('/'))
            {
                Transform child = found.m_Children.Find(c => c.name == childName);
                if (child == null)
                {
                    child = new GameObject(childName).transform;
                    child.parent = found;
                    found.m_Children.Add(child);
                }
                found = child;
            }
            return found;
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.Company.ProductName";
        public static bool isEditor = false;
    }

    /// <summary>
    /// Kept in memory only.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> m_Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return m_Ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            m_Ints[key] = value;
        }

        public static void DeleteAll()
        {
            m_Ints.Clear();
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!m_Loaded.TryGetValue(path, out Object asset))
            {
                asset = typeof(T) == typeof(GameObject) ? new GameObject(path) : new AudioClip { name = path };
                m_Loaded[path] = asset;
            }
            return (T)asset;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log(name + " plays " + clip.name + (loop ? " in a loop" : ""));
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log(name + " stops");
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(name + " plays " + clip.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction m_Calls;

        public void AddListener(UnityAction call)
        {
            m_Calls += call;
        }

        public void Invoke()
        {
            m_Calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
