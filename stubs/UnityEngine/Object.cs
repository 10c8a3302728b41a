// Stand-in for the Unity engine's Object: names, Unity's "destroyed equals null" rule, Instantiate and
// Destroy (at the end of the frame), DontDestroyOnLoad. Headless: no renderer, no physics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        public virtual string name { get; set; }

        static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
        public static implicit operator bool(Object o) { return alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (!alive(a) && !alive(b)) return true;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : ReferenceEquals(o, null) && !alive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { PlayerLoop.destroyLater(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>A fresh copy of a GameObject (or a component's GameObject) and its children, in the
        /// scene; its references that point inside the original point inside the copy.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = cloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Value is Component c) remap(c, map);
            }
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform)) PlayerLoop.created(c);
            }
            if (original is Component oc) return map[oc];
            return copy;
        }

        static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_active = src.m_active;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.m_localPosition = src.transform.m_localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            if (parent != null) go.transform.setParent(parent);
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component cc = c.cloneFor(go);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_children.ToArray())
            {
                cloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }

    public class HideInInspector : Attribute { }
}
