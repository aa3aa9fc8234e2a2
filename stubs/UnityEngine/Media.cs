// Stand-in for the Unity engine: AudioSource, AnimationCurve, Sprite and Canvas.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A sound: playing prints a line naming its object.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("Sound: " + name);
        }

        /// <summary>
        /// Nothing goes on sounding after Play here, so there is nothing to cut.
        /// </summary>
        public void Stop()
        {
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float _Time, float _Value)
        {
            time = _Time;
            value = _Value;
        }
    }

    /// <summary>
    /// Keys of (time, value), linear between them, holding the end values outside.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] _Keys)
        {
            m_Keys = _Keys;
        }

        public float Evaluate(float _Time)
        {
            if (m_Keys.Length == 0) return 0.0f;
            if (_Time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                if (_Time <= m_Keys[i].time)
                {
                    Keyframe from = m_Keys[i - 1], to = m_Keys[i];
                    return from.value + (to.value - from.value) * (_Time - from.time) / (to.time - from.time);
                }
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }

    /// <summary>
    /// Art is a blank placeholder with a name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Canvas : Behaviour
    {
    }
}
