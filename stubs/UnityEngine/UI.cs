// Stand-in for the Unity engine: the UI components Image, Text, Slider and Button.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class Text : Behaviour
    {
        [SerializeField] string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    /// <summary>
    /// Its value is kept between minValue and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        [SerializeField] float m_MinValue = 0.0f;
        [SerializeField] float m_MaxValue = 1.0f;
        [SerializeField] float m_Value = 0.0f;

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
        public float value { get { return m_Value; } set { m_Value = System.Math.Clamp(value, m_MinValue, m_MaxValue); } }
    }

    /// <summary>
    /// Keeps the calls of its On Click as (component, public method name) pairs.
    /// </summary>
    public class Button : Behaviour
    {
        [System.Serializable]
        struct PersistentCall
        {
            public Component target;
            public string methodName;
        }

        [SerializeField] bool m_Interactable = true;
        [SerializeField] List<PersistentCall> m_OnClick = new List<PersistentCall>();

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>
        /// For the host: what the button calls when it is clicked.
        /// </summary>
        public void AddCall(Component _Target, string _MethodName)
        {
            m_OnClick.Add(new PersistentCall { target = _Target, methodName = _MethodName });
        }

        /// <summary>
        /// For the host: a click calls them in order, only when the button is interactable and its object active.
        /// </summary>
        public void Click()
        {
            if (!m_Interactable || !gameObject.activeInHierarchy) return;
            foreach (PersistentCall call in m_OnClick.ToArray())
            {
                if (call.target) Runtime.Call(call.target, call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null));
            }
        }
    }
}
