// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour and Transform: the hierarchy
// (parent, children, FindChild by path with inactive children, world and local positions), and the
// script side (Awake, Start, Update, LateUpdate and coroutines run by PlayerLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_gameObject;
        internal bool m_awoken, m_started;

        internal void attach(GameObject go) { m_gameObject = go; }
        internal Component cloneFor(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.m_gameObject = go;
            c.m_awoken = c.m_started = false;
            go.m_components.Add(c);
            c.onClone();
            return c;
        }

        /// <summary>A copy made by Instantiate drops what belongs to the original alone.</summary>
        protected virtual void onClone() { }

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject?.transform; } }
        public override string name { get { return m_gameObject?.name; } set { m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        internal virtual void tick(float dt) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float waitLeft;
        internal int frame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            PlayerLoop.s_coroutines.Add(co);
            PlayerLoop.resume(co);
            return co;
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Only parent positions are added here, while Unity also applies each parent's
            // rotation and scale: a parent at (1,0,0) with scale 2 and a child at local (1,0,0)
            // gives (2,0,0) here and (3,0,0) in Unity.
            get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
        }
        /// <summary>
        /// This reads and sets the local rotation, while Unity's eulerAngles is the world rotation,
        /// which includes every parent's.
        /// </summary>
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get { return m_parent; }
            set { Vector3 p = position; setParent(value); position = p; }
        }
        internal void setParent(Transform p)
        {
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
        }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int i) { return m_children[i]; }

        /// <summary>A child by name or by a path of names, inactive children included; null when missing.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.m_children.FirstOrDefault(c => c.name == part && !c.m_destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
    }
}
