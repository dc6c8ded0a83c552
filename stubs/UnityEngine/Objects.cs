/*
 * Stand-in for the Unity engine (UnityEngine): objects, components, the transform tree and the
 * lifecycle of scripts. Unity is not on these machines; this is written from the game's callers.
 * Message methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, Invoke's target) are found
 * by name on the most derived type that declares one, at any access level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Destroys a GameObject with its children.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Destroys at once, children first, with OnDisable and OnDestroy sent before it
            // returns; Unity's Destroy takes any Object and waits until the end of the current
            // frame.
            obj.DestroyTree();
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_Destroyed;
            bool bNull = b is null || b.m_Destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Reference equality only, unlike Unity's Equals, which treats a destroyed object as equal
        /// to null.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        readonly List<Component> m_Components = new List<Component>();
        bool m_ActiveSelf = true;
        bool m_WasActive = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform unless a
            // RectTransform is asked for.
            transform = new RectTransform();
            transform.gameObject = this;
            m_Components.Add(transform);
            s_Roots.Add(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy => m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            m_ActiveSelf = value;
            RefreshActive();
        }

        /// <summary>
        /// Runs Awake and OnEnable, or OnDisable, where this object's place in the hierarchy changed.
        /// </summary>
        internal void RefreshActive()
        {
            bool active = activeInHierarchy;
            if (active == m_WasActive || m_Destroyed)
            {
                return;
            }
            m_WasActive = active;
            foreach (Component component in m_Components.ToArray())
            {
                if (component is Behaviour behaviour)
                {
                    if (active)
                    {
                        behaviour.Activate();
                    }
                    else
                    {
                        behaviour.Deactivate();
                    }
                }
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.RefreshActive();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// RequireComponent attributes are not read, so required components are not added with this
        /// one, unlike in Unity.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Serializer.FillFields(component, 0);
            m_Components.Add(component);
            if (component is MonoBehaviour script)
            {
                MonoBehaviour.s_All.Add(script);
            }
            if (component is Behaviour behaviour)
            {
                if (activeInHierarchy)
                {
                    behaviour.Activate();
                }
            }
            return component;
        }

        internal void DestroyTree()
        {
            if (m_Destroyed)
            {
                return;
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            bool active = activeInHierarchy;
            foreach (Component component in m_Components.ToArray())
            {
                if (component is Behaviour behaviour)
                {
                    behaviour.Kill(active);
                }
                component.m_Destroyed = true;
            }
            m_Destroyed = true;
            if (transform.m_Parent != null)
            {
                transform.m_Parent.m_Children.Remove(transform);
            }
            s_Roots.Remove(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Depth first, this object before its children; inactive objects only when asked.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(m_Components.OfType<T>());
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        /// <summary>
        /// Sends a message to every script on this object that declares a method of that name.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script declares is dropped silently, while Unity's default option
            // logs an error for it.
            foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Send(methodName, value);
            }
        }

        /// <summary>
        /// A name with slashes is a path from a root; otherwise any active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Split(new[] { '/' }, 2);
                foreach (GameObject root in s_Roots)
                {
                    Transform found = root.name == parts[0] ? root.transform.Find(parts[1]) : null;
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                return null;
            }
            return AllActive().FirstOrDefault(obj => obj.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return AllActive().FirstOrDefault(obj => obj.tag == tag);
        }

        static IEnumerable<GameObject> AllActive()
        {
            return s_Roots.ToArray().SelectMany(root => root.GetComponentsInChildren<Transform>()).Select(t => t.gameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// Translation only: position is the parent's position plus localPosition. Rotation is kept as
    /// Euler angles.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => m_Parent;

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                GameObject.s_Roots.Remove(gameObject);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            else if (!gameObject.m_Destroyed)
            {
                GameObject.s_Roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.RefreshActive();
        }

        public void SetAsFirstSibling()
        {
            MoveSibling(0);
        }

        public void SetAsLastSibling()
        {
            MoveSibling(-1);
        }

        void MoveSibling(int index)
        {
            if (m_Parent == null)
            {
                Move(GameObject.s_Roots, gameObject, index);
            }
            else
            {
                Move(m_Parent.m_Children, this, index);
            }
        }

        static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(index < 0 ? list.Count : index, item);
        }

        /// <summary>
        /// Finds a descendant by a path of child names ("a/b"), inactive children included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_Children.FirstOrDefault(child => child.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }

        /// <summary>
        /// relativeTo is ignored and the angles are simply added to localEulerAngles, unlike Unity,
        /// which composes the rotation in the given space.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Reads and writes localPosition's x and y; the anchors and pivot that Unity applies are
        /// not modelled.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (m_Awoken && gameObject.activeInHierarchy)
                {
                    Send(value ? "OnEnable" : "OnDisable", null);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && gameObject.activeInHierarchy;

        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Send("Awake", null);
            }
            if (isActiveAndEnabled)
            {
                Send("OnEnable", null);
            }
        }

        internal void Deactivate()
        {
            if (m_Awoken && m_Enabled)
            {
                Send("OnDisable", null);
            }
        }

        internal void Kill(bool wasActive)
        {
            if (wasActive)
            {
                Deactivate();
            }
            if (m_Awoken)
            {
                Send("OnDestroy", null);
            }
        }

        internal virtual void Send(string methodName, object value)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<MonoBehaviour> s_All = new List<MonoBehaviour>();

        internal static MethodInfo FindMessage(Type type, string methodName)
        {
            if (!s_Messages.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                s_Messages[(type, methodName)] = method;
            }
            return method;
        }

        internal override void Send(string methodName, object value)
        {
            MethodInfo method = FindMessage(GetType(), methodName);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void Invoke(string methodName, float time)
        {
            Time.s_Invokes.Add((this, methodName, Time.time + time));
        }

        /// <summary>
        /// Runs the routine at once up to its first yield; the frame call resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
            {
                Time.s_Coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        readonly IEnumerator m_Routine;
        internal float m_ResumeAt;
        internal int m_ResumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool Step()
        {
            if (!m_Routine.MoveNext())
            {
                return false;
            }
            m_ResumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds delays by time; any other yielded value, a nested Coroutine or
            // an AsyncOperation included, resumes on the next frame, whereas Unity waits for those
            // to finish.
            m_ResumeAt = m_Routine.Current is WaitForSeconds wait ? Time.time + wait.m_Seconds : 0;
            return true;
        }
    }

    /// <summary>
    /// Fills the public fields that the engine's serializer would leave non-null in a loaded scene:
    /// strings, arrays, lists, events and serializable classes.
    /// </summary>
    static class Serializer
    {
        internal static void FillFields(object target, int depth)
        {
            if (depth > 7)
            {
                return;
            }
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(target) != null || field.IsInitOnly)
                {
                    continue;
                }
                Type type = field.FieldType;
                object value = null;
                if (type == typeof(string))
                {
                    value = string.Empty;
                }
                else if (type.IsArray)
                {
                    value = Array.CreateInstance(type.GetElementType(), 0);
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    value = Activator.CreateInstance(type);
                }
                else if (type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(type);
                    FillFields(value, depth + 1);
                }
                if (value != null)
                {
                    field.SetValue(target, value);
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
