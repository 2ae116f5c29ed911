// Stand-in for the Unity engine, which is not rebuilt here: only the types and members that src/
// calls, each doing what its callers need. Scene objects, components and the messages Unity sends
// them. The host's part (the scene, the frame loop, touch, the screen) is stubs/player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Objects given to Destroy during a step. The player removes them when the step ends, as
        /// Unity does at the end of the frame.
        /// </summary>
        public static List<GameObject> destroyed = new List<GameObject>();

        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                destroyed.Add(g);
            }
        }

        public static void DestroyImmediate(Object o)
        {
            (o as GameObject)?.remove();
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every object of the scene that is not destroyed, in the order it was made.
        /// </summary>
        public static List<GameObject> live = new List<GameObject>();

        public List<Component> components = new List<Component>();
        bool active = true;

        public GameObject()
        {
            name = "New Game Object";
            // Every object carries a RectTransform, so UI code finds one whatever it added.
            add(new RectTransform());
            live.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (transform is T t)
            {
                return t;
            }
            T c = new T();
            add(c);
            (c as MonoBehaviour)?.send("Awake");
            return c;
        }

        /// <summary>
        /// Looks in this object first, then in its children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            foreach (Transform child in transform.children)
            {
                T t = child.gameObject.GetComponentInChildren<T>();
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            return live.Find(g => g.name == name && g.activeInHierarchy);
        }

        void add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// Takes this object and its children out of the scene.
        /// </summary>
        public void remove()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.remove();
            }
            transform.SetParent(null);
            live.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// A child moves with its parent: its position is the parent's plus its own offset. Rotation
    /// and scale are kept, not applied.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// Keeps the world position, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>
        /// Anchors are not laid out here, so this is the offset from the parent.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public bool started;
        public List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Runs the coroutine up to its first yield, as Unity does; the player resumes it each step.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        /// <summary>
        /// Calls a message such as Awake, Start or FixedUpdate, if this script has one.
        /// </summary>
        public void send(string message)
        {
            MethodInfo method;
            lock (messages)
            {
                if (!messages.TryGetValue((GetType(), message), out method))
                {
                    method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                    messages[(GetType(), message)] = method;
                }
            }
            method?.Invoke(this, null);
        }

        /// <summary>
        /// Resumes each coroutine once; one that yielded a WWW waits until its request has ended.
        /// </summary>
        public void step_coroutines()
        {
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (routine.Current is WWW w && !w.isDone)
                {
                    continue;
                }
                if (!routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// src/ imports this namespace and calls nothing in it.
    /// </summary>
    public static class SceneManager
    {
    }
}
