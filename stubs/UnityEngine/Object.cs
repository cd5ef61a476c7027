// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours,
// written from what the game's scripts call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name;
        public virtual string name { get { return m_name; } set { m_name = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        // Copies the object and its children; fields that pointed inside the original point at the
        // copy's counterparts. The copy wakes as a new object.
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Copy(source, map);
            foreach (Object o in map.Values.ToList())
                if (o is Component)
                    Remap(o, map);
            root.transform.m_parent = null;
            root.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is GameObject && ((GameObject)o).activeInHierarchy)
                    Host.Enable((GameObject)o, true);
            return map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, m_active = source.m_active };
            map[source] = copy;
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                var cc = (Component)c.MemberwiseClone();
                map[c] = cc;
                copy.components.Add(cc);
                if (cc is MonoBehaviour)
                    ((MonoBehaviour)cc).ResetState();
            }
            copy.transform = (Transform)map[source.transform];
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map);
            return copy;
        }

        static void Remap(object target, Dictionary<Object, Object> map)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v is Delegate)
                        f.SetValue(target, null);
                    else if (v is Object && map.ContainsKey((Object)v))
                        f.SetValue(target, map[(Object)v]);
                    else if (v is IList)
                    {
                        IList copy = v is Array ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
                        for (int i = 0; i < copy.Count; i++)
                            if (copy[i] is Object && map.ContainsKey((Object)copy[i]))
                                copy[i] = map[(Object)copy[i]];
                        f.SetValue(target, copy);
                    }
                }
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool m_active = true, keep, asset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.Created(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform))
                    AddComponent(t);
        }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_active = value;
            if (was != activeInHierarchy)
                Host.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy)
                Host.Wake((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        // The host's.
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>
        /// A message that no behaviour answers passes silently, unlike Unity, whose default options
        /// log an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    Host.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                var b = this as MonoBehaviour;
                if (b != null && b.awoken && gameObject.activeInHierarchy)
                    Host.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Host.Invocation> invokes = new List<Host.Invocation>();
        internal List<Host.Routine> routines = new List<Host.Routine>();

        internal void ResetState()
        {
            awoken = started = false;
            invokes = new List<Host.Invocation>();
            routines = new List<Host.Routine>();
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Host.Invocation { name = methodName, at = Host.now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.name == methodName); }

        /// <summary>
        /// Nothing is returned, unlike Unity, which gives back a Coroutine. The routine's first
        /// step runs at once, inside this call.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { body = routine };
            routines.Add(r);
            Host.Step(this, r);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 m_euler;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        // World position is the parents' positions plus the local one; their rotation and scale are left out.
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_euler; }
            set { m_euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }
        /// <summary>
        /// eulerAngles and rotation read and write the local angles, unlike Unity, where they are
        /// in world space and take the parents' rotation into account.
        /// </summary>
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
        public Quaternion rotation { get { return Quaternion.Euler(m_euler); } set { localEulerAngles = value.eulerAngles; } }

        static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

        /// <summary>
        /// relativeTo is ignored and the angles are simply added, unlike Unity, which rotates about
        /// the object's own axes or the world's depending on the Space given.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) { localEulerAngles += eulers; }

        public Transform parent { get { return m_parent; } set { SetParent(value); } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (m_parent != null)
                m_parent.children.Remove(this);
            m_parent = p;
            if (p != null)
                p.children.Add(this);
            if (worldPositionStays)
                position = world;
            if (was != gameObject.activeInHierarchy)
                Host.Activate(gameObject, !was);
        }

        /// <summary>
        /// Only direct children are searched by exact name, unlike Unity's Find, which also follows
        /// paths such as "a/b".
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public Transform FindChild(string n) { return Find(n); }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.children.IndexOf(this); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }
}
