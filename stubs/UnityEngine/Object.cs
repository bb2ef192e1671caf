// Engine stand-in: Object, GameObject, Component, Behaviour and MonoBehaviour of the Unity engine,
// with the scene list and the life cycle (Awake, OnEnable, Start) that the engine drives by
// reflection. Unity is not on this machine and is not rebuilt; this is a plain replacement.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";

        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object o)
        {
            return this == (o as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the destroyed components in this stub,
        /// unlike Unity, which calls both when a component or object is destroyed.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.DestroyNow();
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelf = true;
        private Transform mTransform;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.Attach(this);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return mTransform; } }

        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>
        /// True while the object and all its parents are active; setting it changes the object
        /// itself, and an object that becomes active wakes its components.
        /// </summary>
        public bool active
        {
            get
            {
                if (destroyed || !activeSelf)
                {
                    return false;
                }
                Transform p = mTransform.parent;
                return p == null || p.gameObject.active;
            }
            // Turning an object off sends no OnDisable in this stub, unlike Unity, which calls
            // OnDisable on its enabled behaviours.
            set
            {
                if (activeSelf == value)
                {
                    return;
                }
                bool was = active;
                activeSelf = value;
                if (!was && active)
                {
                    Engine.Activate(this);
                }
            }
        }

        /// <summary>
        /// Sets the object and all its children; each one that turns active wakes.
        /// </summary>
        public void SetActiveRecursively(bool state)
        {
            List<GameObject> all = new List<GameObject>();
            AddWithChildren(all);
            List<bool> was = all.ConvertAll(go => go.active);
            foreach (GameObject go in all)
            {
                go.activeSelf = state;
            }
            for (int i = 0; i < all.Count; i++)
            {
                if (!was[i] && all[i].active)
                {
                    Engine.Wake(all[i]);
                }
            }
        }

        private void AddWithChildren(List<GameObject> all)
        {
            all.Add(this);
            foreach (Transform child in mTransform.children)
            {
                child.gameObject.AddWithChildren(all);
            }
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.Attach(this);
            components.Add(c);
            if (!Engine.building && active)
            {
                Engine.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    return c as T;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// This object first, then its children depth first; inactive children are skipped.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(found, true);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool root) where T : class
        {
            if (!root && !activeSelf)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                {
                    found.Add(c as T);
                }
            }
            foreach (Transform child in mTransform.children)
            {
                child.gameObject.Collect(found, false);
            }
        }

        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.Send(this, methodName, value, true);
        }

        /// <summary>
        /// Finds an active object by name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.name == name && go.active)
                {
                    return go;
                }
            }
            return null;
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in mTransform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            if (mTransform.parent != null)
            {
                mTransform.parent.children.Remove(mTransform);
            }
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        private GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
        }

        public Animation animation { get { return owner.GetComponent<Animation>(); } }

        public Camera camera { get { return owner.GetComponent<Camera>(); } }

        public bool CompareTag(string t)
        {
            return owner.CompareTag(t);
        }

        public T GetComponent<T>() where T : class
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return owner.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Turning an awake behaviour on calls its OnEnable, as in the engine.
        /// </summary>
        public bool enabled
        {
            get { return isEnabled; }
            // Turning a behaviour off sends no OnDisable in this stub, unlike Unity, which calls
            // it.
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (value && awoken && gameObject.active)
                {
                    Engine.Call(this, "OnEnable");
                }
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.routine = routine;
            co.owner = this;
            // The body runs at once up to its first yield, as in the engine.
            if (Engine.Step(co))
            {
                Engine.coroutines.Add(co);
            }
            return co;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored in this stub, so AddComponent adds no required component, unlike
        /// Unity, which adds the required component when one is missing.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
