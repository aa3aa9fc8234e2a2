// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of every object that the engine keeps; a destroyed object equals null.
    /// </summary>
    public class Object
    {
        string m_Name = string.Empty;
        internal bool m_Destroyed = false;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>
        /// Copies the object with its children and components; references inside the copy point at the copy.
        /// </summary>
        public static T Instantiate<T>(T _Original, Vector3 _Position, Quaternion _Rotation) where T : Object
        {
            return (T)Runtime.Instantiate(_Original, _Position, _Rotation);
        }

        /// <summary>
        /// The object is destroyed at the end of the frame.
        /// </summary>
        public static void Destroy(Object _Object)
        {
            Runtime.Destroy(_Object);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The components of type T on active objects, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Runtime.s_Components.Where(c => !c.m_Destroyed && c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }

        static bool IsNull(Object _Object)
        {
            return (object)_Object == null || _Object.m_Destroyed;
        }

        public static bool operator ==(Object _A, Object _B)
        {
            if (IsNull(_A) || IsNull(_B))
            {
                return IsNull(_A) && IsNull(_B);
            }
            return ReferenceEquals(_A, _B);
        }

        public static bool operator !=(Object _A, Object _B)
        {
            return !(_A == _B);
        }

        public static implicit operator bool(Object _Object)
        {
            return !IsNull(_Object);
        }

        public override bool Equals(object _Other)
        {
            return (_Other == null || _Other is Object) && this == (Object)_Other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Base of the game's assets.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    /// <summary>
    /// An object of the scene: a transform, components, children.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;

        public int layer = 0;
        public string tag = "Untagged";

        public GameObject(string _Name) : this(_Name, typeof(Transform))
        {
        }

        internal GameObject(string _Name, Type _TransformType)
        {
            name = _Name;
            Attach(_TransformType);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return (Transform)m_Components[0]; } }

        internal bool activeInHierarchy { get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Objects that become active get Awake and OnEnable, those that become inactive OnDisable.
        /// </summary>
        public void SetActive(bool _Active)
        {
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = _Active;
            if (!Runtime.s_Loading && wasActive != activeInHierarchy)
            {
                if (_Active) Runtime.Enable(this);
                else Runtime.Disable(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (!component.m_Destroyed && component is T found) return found;
            }
            return default(T);
        }

        /// <summary>
        /// A RectTransform takes the place of the object's Transform.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform))
            {
                Transform old = transform;
                RectTransform rect = (RectTransform)Attach(typeof(RectTransform));
                rect.TakePlaceOf(old);
                m_Components.Remove(rect);
                m_Components[0] = rect;
                Runtime.s_Components.Remove(old);
                return (T)(Component)rect;
            }

            T component = (T)Attach(typeof(T));
            if (!Runtime.s_Loading && component is MonoBehaviour behaviour) Runtime.EnableOne(behaviour);
            return component;
        }

        internal Component Attach(Type _Type)
        {
            Component component = (Component)Activator.CreateInstance(_Type, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            Runtime.s_Components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A component that can be turned off.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                if (!Runtime.s_Loading && this is MonoBehaviour behaviour)
                {
                    if (value) Runtime.EnableOne(behaviour);
                    else Runtime.DisableOne(behaviour);
                }
            }
        }
    }

    /// <summary>
    /// Base of the scripts: gets the messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable) and runs coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken = false;
        internal bool m_Running = false;
        internal bool m_Started = false;

        public Coroutine StartCoroutine(IEnumerator _Routine)
        {
            Coroutine coroutine = new Coroutine(this, _Routine);
            Runtime.s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine _Coroutine)
        {
            Runtime.s_Coroutines.Remove(_Coroutine);
        }
    }

    /// <summary>
    /// A routine that runs over frames; it ends with StopCoroutine or when its object is destroyed.
    /// </summary>
    public sealed class Coroutine
    {
        readonly MonoBehaviour m_Owner;
        readonly IEnumerator m_Routine;
        float m_ResumeTime = 0.0f;
        int m_ResumeFrame = 0;

        internal Coroutine(MonoBehaviour _Owner, IEnumerator _Routine)
        {
            m_Owner = _Owner;
            m_Routine = _Routine;
        }

        internal void Resume()
        {
            if (m_Owner.m_Destroyed)
            {
                Runtime.s_Coroutines.Remove(this);
            }
            else if (Runtime.s_Frame >= m_ResumeFrame && Time.s_Time >= m_ResumeTime)
            {
                Step();
            }
        }

        internal void Step()
        {
            bool running = false;
            try
            {
                running = m_Routine.MoveNext();
            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception: " + exception);
            }
            if (!running)
            {
                Runtime.s_Coroutines.Remove(this);
                return;
            }
            m_ResumeFrame = Runtime.s_Frame + 1;
            WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
            m_ResumeTime = wait != null ? Time.s_Time + wait.m_Seconds : 0.0f;
        }
    }

    /// <summary>
    /// Yielded by a coroutine to resume after that much game time.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float _Seconds)
        {
            m_Seconds = _Seconds;
        }
    }
}
