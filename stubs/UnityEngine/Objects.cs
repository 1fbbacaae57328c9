// Stand-in for the Unity engine, not Unity itself: objects, components and their lifecycle as
// Unity runs them, without rendering. Player.cs holds the host's and the device's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>False for null and for a destroyed object, as in Unity.</summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static void Destroy(Object o)
        {
            // Destroy acts at once here, unlike Unity, where the object goes at the end of the
            // frame and stays usable until then.
            DestroyImmediate(o);
        }

        public static void DestroyImmediate(Object o)
        {
            var go = o as GameObject;
            // A component passed here is only flagged as destroyed: it stays in its object's list
            // and gets neither OnDisable nor OnDestroy. Unity removes it and calls both.
            if (go != null) go.DestroyTree();
            else if (!ReferenceEquals(o, null)) o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? ((Component) o).gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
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

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        bool isEnabled = true;
        // Each coroutine with the frame it was started in: it first resumes on a later frame.
        readonly List<KeyValuePair<IEnumerator, int>> coroutines = new List<KeyValuePair<IEnumerator, int>>();

        /// <summary>Disabling calls OnDisable and skips Start and Update; coroutines run on, as in Unity.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // Re-enabling calls nothing, and this stub never calls OnEnable at all, unlike
                // Unity, which calls it on enabling and after Awake.
                if (!value && awoken && gameObject.activeInHierarchy) Call("OnDisable");
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(new KeyValuePair<IEnumerator, int>(routine, Player.frameCount));
        }

        public void StopAllCoroutines()
        {
            coroutines.Clear();
        }

        internal void StepCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.Value == Player.frameCount || !coroutines.Contains(c)) continue;
                // The yielded value is ignored, so every yield, WaitForSeconds included, resumes
                // on the next frame. Unity waits as the yielded instruction asks.
                if (!c.Key.MoveNext()) coroutines.Remove(c);
            }
        }

        /// <summary>Calls a script's own method by name, public or private, as Unity's messages do.</summary>
        internal object Call(string method)
        {
            for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try
                {
                    return m.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    // Unity logs a script's exception and goes on with the frame.
                    Debug.LogException(e.InnerException);
                    return null;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Player.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Player.Wake(component as MonoBehaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Activating wakes the scripts that now stand active in the hierarchy; deactivating
        /// disables those that did.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            var wereActive = Subtree().Where(g => g.activeInHierarchy).ToList();
            active = value;
            if (value)
            {
                foreach (var b in Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.Behaviours()).ToList()) Player.Wake(b);
            }
            else
            {
                foreach (var b in wereActive.SelectMany(g => g.Behaviours())) Player.Disable(b);
            }
        }

        /// <summary>Calls the named method on every script of this object that has one, as a host's button does.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var b in Behaviours()) b.Call(methodName);
        }

        internal List<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>().ToList();
        }

        IEnumerable<GameObject> Subtree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree();
            var wasActive = activeInHierarchy;
            foreach (var b in Behaviours())
            {
                if (wasActive) Player.Disable(b);
                if (b.awoken) b.Call("OnDestroy");
            }
            foreach (var c in components) c.destroyed = true;
            destroyed = true;
            transform.parent = null;
            Player.objects.Remove(this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        /// <summary>Finds a descendant by a path of names such as "a/b/c", or null.</summary>
        public Transform FindChild(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
