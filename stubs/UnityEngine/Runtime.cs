// Stand-in for the Unity engine: the player loop (messages, frames, destroys, scene loads, copies of objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// What Unity does between the scripts: it keeps the objects, sends the messages and runs the frames.
    /// </summary>
    internal static class Runtime
    {
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
        internal static bool s_Loading = false;
        internal static int s_Frame = 0;
        internal static int s_SceneToLoad = -1;
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

        //----- Messages -----

        /// <summary>
        /// Calls the script's own method of that name, private ones and those of base classes included.
        /// </summary>
        static void Send(MonoBehaviour _Behaviour, string _Message)
        {
            Type type = _Behaviour.GetType();
            MethodInfo method;
            if (!s_Messages.TryGetValue((type, _Message), out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(_Message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Messages[(type, _Message)] = method;
            }
            if (method != null) Call(_Behaviour, method);
        }

        /// <summary>
        /// As Unity, an exception in a script is printed and the frame goes on.
        /// </summary>
        internal static void Call(Component _Target, MethodInfo _Method)
        {
            try
            {
                _Method.Invoke(_Target, null);
            }
            catch (TargetInvocationException exception)
            {
                Console.WriteLine("Exception: " + exception.InnerException);
            }
        }

        internal static void EnableOne(MonoBehaviour _Behaviour)
        {
            if (_Behaviour.m_Destroyed || !_Behaviour.gameObject.activeInHierarchy) return;
            if (!_Behaviour.m_Awoken)
            {
                _Behaviour.m_Awoken = true;
                Send(_Behaviour, "Awake");
            }
            if (_Behaviour.enabled && !_Behaviour.m_Running)
            {
                _Behaviour.m_Running = true;
                Send(_Behaviour, "OnEnable");
            }
        }

        internal static void DisableOne(MonoBehaviour _Behaviour)
        {
            if (_Behaviour.m_Running)
            {
                _Behaviour.m_Running = false;
                Send(_Behaviour, "OnDisable");
            }
        }

        internal static void Enable(GameObject _Root)
        {
            foreach (MonoBehaviour behaviour in Hierarchy(_Root).OfType<MonoBehaviour>()) EnableOne(behaviour);
        }

        internal static void Disable(GameObject _Root)
        {
            // Deactivation only sends OnDisable, so the script's coroutines keep running in this
            // stub; Unity stops a script's coroutines when its object becomes inactive.
            foreach (MonoBehaviour behaviour in Hierarchy(_Root).OfType<MonoBehaviour>()) DisableOne(behaviour);
        }

        /// <summary>
        /// The components of an object and of all its children.
        /// </summary>
        static List<Component> Hierarchy(GameObject _Root)
        {
            List<Component> components = new List<Component>(_Root.m_Components);
            foreach (Transform child in _Root.transform.m_Children.ToArray()) components.AddRange(Hierarchy(child.gameObject));
            return components;
        }

        //----- Frames -----

        /// <summary>
        /// Start for new components, Update, coroutines, LateUpdate, the destroys, then a scene load.
        /// </summary>
        internal static void RunFrame(float _DeltaTime)
        {
            Time.deltaTime = _DeltaTime;
            Time.s_Time += _DeltaTime;
            s_Frame++;
            Input.BeginFrame();

            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.m_Started && behaviour.m_Running)
                {
                    behaviour.m_Started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Running()) if (behaviour.m_Started && behaviour.m_Running) Send(behaviour, "Update");
            foreach (Coroutine coroutine in s_Coroutines.ToArray()) coroutine.Resume();
            foreach (MonoBehaviour behaviour in Running()) if (behaviour.m_Started && behaviour.m_Running) Send(behaviour, "LateUpdate");

            foreach (Object destroyed in s_ToDestroy.ToArray()) DestroyNow(destroyed);
            s_ToDestroy.Clear();

            if (s_SceneToLoad >= 0) LoadNow();
        }

        static List<MonoBehaviour> Running()
        {
            return s_Components.OfType<MonoBehaviour>().Where(b => b.m_Running).ToList();
        }

        //----- Destroys and scene loads -----

        internal static void Destroy(Object _Object)
        {
            if (_Object) s_ToDestroy.Add(_Object);
        }

        /// <summary>
        /// Destroying sends OnDisable to running scripts but never OnDestroy, unlike Unity, which
        /// sends OnDestroy to each script that got Awake.
        /// </summary>
        static void DestroyNow(Object _Object)
        {
            if (!_Object) return;
            if (_Object is GameObject gameObject)
            {
                List<Component> components = Hierarchy(gameObject);
                Disable(gameObject);
                gameObject.transform.SetParent(null, true);
                foreach (Component component in components)
                {
                    component.m_Destroyed = true;
                    component.gameObject.m_Destroyed = true;
                    s_Components.Remove(component);
                }
            }
            else if (_Object is Component component)
            {
                if (component is MonoBehaviour behaviour) DisableOne(behaviour);
                component.m_Destroyed = true;
                s_Components.Remove(component);
                // A Transform passes through here like any other component and is taken off its
                // object; Unity refuses to destroy a Transform on its own and logs an error
                // instead.
                component.gameObject.m_Components.Remove(component);
            }
            else
            {
                _Object.m_Destroyed = true;
            }
        }

        /// <summary>
        /// The current scene's objects are destroyed, then the registered scene is built; its objects get
        /// Awake and OnEnable once the whole scene stands, in creation order.
        /// </summary>
        static void LoadNow()
        {
            int index = s_SceneToLoad;
            s_SceneToLoad = -1;
            foreach (Transform root in s_Components.OfType<Transform>().Where(t => t.parent == null).ToArray()) DestroyNow(root.gameObject);

            s_Loading = true;
            try
            {
                s_Scenes[index]();
            }
            finally
            {
                s_Loading = false;
            }
            foreach (MonoBehaviour behaviour in s_Components.OfType<MonoBehaviour>().ToArray()) EnableOne(behaviour);
        }

        //----- Copies -----

        internal static Object Instantiate(Object _Original, Vector3 _Position, Quaternion _Rotation)
        {
            GameObject root = _Original as GameObject ?? ((Component)_Original).gameObject;
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyObject(root, copies);
            foreach (KeyValuePair<object, object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), copies);
            }

            copy.name = root.name + "(Clone)";
            copy.transform.position = _Position;
            copy.transform.rotation = _Rotation;
            // The root of the copy is always made active here, unlike Unity, where a copy of an
            // inactive object stays inactive.
            copy.m_ActiveSelf = true;
            if (!s_Loading) Enable(copy);
            return (Object)copies[_Original];
        }

        static GameObject CopyObject(GameObject _Original, Dictionary<object, object> _Copies)
        {
            GameObject copy = new GameObject(_Original.name, _Original.transform.GetType());
            copy.layer = _Original.layer;
            copy.tag = _Original.tag;
            copy.m_ActiveSelf = _Original.m_ActiveSelf;
            copy.transform.m_LocalPosition = _Original.transform.m_LocalPosition;
            copy.transform.m_LocalRotation = _Original.transform.m_LocalRotation;
            _Copies[_Original] = copy;
            _Copies[_Original.transform] = copy.transform;

            foreach (Component component in _Original.m_Components.Skip(1)) _Copies[component] = copy.Attach(component.GetType());
            foreach (Transform child in _Original.transform.m_Children) CopyObject(child.gameObject, _Copies).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>
        /// Copies the serialized fields (public or SerializeField) of a component or serializable value.
        /// </summary>
        static void CopyFields(object _Source, object _Target, Type _Type, Dictionary<object, object> _Copies)
        {
            for (Type t = _Type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsNotSerialized)
                    {
                        field.SetValue(_Target, Remap(field.GetValue(_Source), _Copies));
                    }
                }
            }
        }

        /// <summary>
        /// A reference to an object inside the original points at its copy; other references stay.
        /// </summary>
        static object Remap(object _Value, Dictionary<object, object> _Copies)
        {
            if (_Value == null || _Value is string) return _Value;
            if (_Value is Object) return _Copies.TryGetValue(_Value, out object copy) ? copy : _Value;

            Type type = _Value.GetType();
            if (type.IsPrimitive || type.IsEnum) return _Value;
            if (_Value is Array array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), _Copies), i);
                return result;
            }
            if (_Value is IList list)
            {
                IList result = (IList)Activator.CreateInstance(type);
                foreach (object item in list) result.Add(Remap(item, _Copies));
                return result;
            }
            if (type.IsValueType || ((type.Attributes & TypeAttributes.Serializable) != 0 && !(_Value is Delegate)))
            {
                object result = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(_Value, result, type, _Copies);
                return result;
            }
            return _Value;
        }
    }
}
