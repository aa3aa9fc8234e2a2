using UnityEngine;

namespace RalveDex
{
    /// <summary>
    /// Shows the field in the inspector only while the named bool field has the given value.
    /// </summary>
    public class IfCheckedAttribute : PropertyAttribute
    {
        public readonly string fieldName;
        public readonly bool value;

        public IfCheckedAttribute(string _FieldName, bool _Value)
        {
            fieldName = _FieldName;
            value = _Value;
        }
    }

    /// <summary>
    /// Colours of the curve drawn by AnimCurveAttribute.
    /// </summary>
    public enum AnimCurveColor
    {
        Green
    }

    /// <summary>
    /// Draws an animation curve in the inspector within the given size and colour.
    /// </summary>
    public class AnimCurveAttribute : PropertyAttribute
    {
        public readonly float width;
        public readonly float height;
        public readonly AnimCurveColor color;

        public AnimCurveAttribute(float _Width, float _Height, AnimCurveColor _Color)
        {
            width = _Width;
            height = _Height;
            color = _Color;
        }
    }
}
