// Stand-in for Unity's Object (no engine here): identity, destroyed-is-null comparison, Instantiate as a deep copy of a GameObject tree, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int instanceId = ++nextId;
        internal bool destroyed;
        string objName;

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => instanceId;
        internal virtual bool Alive => !destroyed;

        static bool IsAlive(Object o) => !(o is null) && o.Alive;
        public static implicit operator bool(Object o) => IsAlive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!IsAlive(a) && !IsAlive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive;
        public override int GetHashCode() => instanceId;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays);
        public static Object Instantiate(Object original) => Clone(original, null, false);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Clone(original, parent, worldPositionStays);

        public static void Destroy(Object obj)
        {
            // Destroy takes effect at once here, unlike Unity, which destroys the object at the
            // end of the current frame, so until then the object still counts as alive there.
            if (obj is null || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    go.SetActive(false);
                    go.transform.Detach();
                    GameObject.roots.Remove(go);
                    MarkDestroyed(go);
                    break;
                // Destroying a Transform destroys its whole GameObject here, whereas Unity refuses
                // to destroy a Transform and logs an error instead.
                case Transform t:
                    Destroy(t.gameObject);
                    break;
                case Component c:
                    c.destroyed = true;
                    c.gameObject?.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }
        /// <summary>
        /// This does nothing here, while Unity keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                Object o = (Object)original.MemberwiseClone();
                o.instanceId = ++nextId;
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var comps = new List<Component>();
            GameObject copy = CopyTree(source, map, comps, true);
            var copier = new FieldCopier(map);
            foreach (Component c in comps) copier.CopyFields(c, typeof(Component));
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> comps, bool root)
        {
            // The copy keeps the source's name, whereas Unity's Instantiate appends "(Clone)" to
            // the name of the root copy.
            var go = new GameObject(src.name, root);
            go.layer = src.layer;
            go.activeSelfValue = src.activeSelf;
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component n;
                if (c is Transform t)
                {
                    n = go.transform;
                    t.CopyPoseTo(go.transform);
                }
                else
                {
                    // Every field of the component is copied here, including private and
                    // non-serialized ones, while Unity's Instantiate copies only serialized
                    // fields.
                    n = (Component)c.MemberwiseClone();
                    n.instanceId = ++nextId;
                    n.gameObject = go;
                    go.components.Add(n);
                    comps.Add(n);
                }
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map, comps, false);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        sealed class FieldCopier
        {
            readonly Dictionary<object, object> map;
            public FieldCopier(Dictionary<object, object> map) => this.map = map;

            public void CopyFields(object target, Type stopAt)
            {
                for (Type t = target.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(target, Copy(f.GetValue(target)));
            }

            object Copy(object v)
            {
                if (v == null || v is Delegate) return null;
                if (v is string || v is Type || v.GetType().IsValueType) return v;
                if (map.TryGetValue(v, out object done)) return done;
                if (v is Object) return v;
                Type type = v.GetType();
                if (v is Events.UnityEventBase) return Activator.CreateInstance(type);
                if (v is Array a)
                {
                    Array na = Array.CreateInstance(type.GetElementType(), a.Length);
                    map[v] = na;
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i)), i);
                    return na;
                }
                if (type.IsGenericType && v is IDictionary d)
                {
                    var nd = (IDictionary)Activator.CreateInstance(type);
                    map[v] = nd;
                    foreach (DictionaryEntry e in d) nd[Copy(e.Key)] = Copy(e.Value);
                    return nd;
                }
                if (type.IsGenericType && v is IList l)
                {
                    var nl = (IList)Activator.CreateInstance(type);
                    map[v] = nl;
                    foreach (object e in l) nl.Add(Copy(e));
                    return nl;
                }
                if (!type.IsDefined(typeof(SerializableAttribute), false)) return v;
                object n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                map[v] = n;
                CopyFields(n, null);
                return n;
            }
        }
    }
}
