// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform): not
// Unity's code. Only the members that the game and the example call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies a game object and its components, not its children, into the current scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                copy.Attach(c.Copy());
            }
            return copy as T;
        }

        /// <summary>
        /// The components of type T on live, active objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live<T>().FindAll(c => c.gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Destroys a game object and its children, at once or after t seconds of game time. It
        /// gets no Start or Update after that.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        /// <summary>
        /// Keeps the object's root, with its children, when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component).gameObject;
            g.transform.root.gameObject.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, persistent;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                AwakenAll(this);
            }
        }

        static void AwakenAll(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                Engine.Awaken(c);
            }
            for (int i = 0; i < g.transform.childCount; i++)
            {
                AwakenAll(g.transform.GetChild(i).gameObject);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
        }

        /// <summary>
        /// Finds a live object by name, or by a path such as "Shape_3/Cake" whose first name may
        /// stand anywhere. Unlike Unity's, it finds inactive objects too, so that the example can
        /// show them.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject g in Engine.Objects)
            {
                if (!g.destroyed && g.name == path[0])
                {
                    Transform t = path.Length == 1 ? g.transform : g.transform.Find(string.Join("/", path, 1, path.Length - 1));
                    if (t != null)
                    {
                        return t.gameObject;
                    }
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void OnAwake()
        {
        }

        internal Component Copy()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override void OnAwake()
        {
            Engine.Call(this, "Awake");
        }

        /// <summary>
        /// Runs the routine up to its first yield now and resumes it frame by frame after that.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Position, scale and rotation. A child's world position is its parent's plus its local
    /// position; rotation and scale do not carry to children.
    /// </summary>
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Finds a child by name, or a descendant by a path of names.
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }
    }
}
