using UnityEngine;

namespace RalveDex
{
    /// <summary>
    /// Shows the field in the inspector only while the named bool field has the given value.
    /// </summary>
    public class IfCheckedAttribute : PropertyAttribute
    {
        public IfCheckedAttribute(string _FieldName, bool _Value)
        {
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
        public AnimCurveAttribute(float _Width, float _Height, AnimCurveColor _Color)
        {
        }
    }
}
