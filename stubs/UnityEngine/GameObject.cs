/*
 * Stand-in for the Unity engine's objects and components: only the members Linking calls. Every
 * object made stays live; AddComponent calls the script's Awake at once, as the engine does.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            live.Add(this);
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
        /// <summary>
        /// Searches every object ever made, since nothing is removed or deactivated in this stub;
        /// Unity's Find skips inactive objects and also takes slash-separated paths.
        /// </summary>
        public static GameObject Find(string name)
        {
            return live.Find(g => g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        /// <summary>
        /// Only the parent is kept and worldPositionStays is ignored, while Unity uses it to decide
        /// whether world position, rotation and scale are kept.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent = parent;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax, anchorMin, anchorMax;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Sprite : Object { }

    /// <summary>
    /// The engine's loop: Frame sets Time.deltaTime and calls Update on each live, enabled script.
    /// </summary>
    public static class Engine
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (GameObject g in GameObject.live.ToList())
                foreach (Behaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (b.enabled)
                        Call(b, "Update");
        }
        internal static void Call(Component c, string message)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(c, null); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
