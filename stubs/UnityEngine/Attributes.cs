// Stand-in for the Unity engine: the delegates of UnityEngine.Events and the inspector attributes.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 _Arg0);
}

namespace UnityEngine
{
    /// <summary>
    /// A private field that is saved with its object and copied by Instantiate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Base of the attributes that change how the inspector shows a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string _Header)
        {
            header = _Header;
        }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string _Tooltip)
        {
            tooltip = _Tooltip;
        }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float _Min, float _Max)
        {
            min = _Min;
            max = _Max;
        }
    }

    public class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float _Min)
        {
            min = _Min;
        }
    }

    public class TextAreaAttribute : PropertyAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string _MenuName)
        {
        }
    }
}
