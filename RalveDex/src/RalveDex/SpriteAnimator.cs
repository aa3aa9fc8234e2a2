using System;
using UnityEngine;
using UnityEngine.UI;

namespace RalveDex
{
    /// <summary>
    /// Joue des animations image par image sur l'Image de son objet.
    /// </summary>
    public class SpriteAnimator : MonoBehaviour
    {
        /// <summary>
        /// A named animation: its sprites, shown in turn at the given rate.
        /// </summary>
        [Serializable]
        private struct SpriteAnimation
        {
            public string name;
            public Sprite[] sprites;
            public float framesPerSecond;
        }

        [SerializeField] SpriteAnimation[] m_Animations = new SpriteAnimation[ 0 ];

        Image m_Image = null;
        int m_Playing = -1;
        float m_Timer = 0.0f;

        void Awake()
        {
            m_Image = this.GetComponent<Image>();
        }

        void Update()
        {
            // The animation loops until another one is played.
            if( m_Playing >= 0 )
            {
                SpriteAnimation animation = m_Animations[ m_Playing ];
                m_Timer += Time.deltaTime;
                m_Image.sprite = animation.sprites[ Mathf.FloorToInt( m_Timer * animation.framesPerSecond ) % animation.sprites.Length ];
            }
        }

        /// <summary>
        /// Plays the animation of that name from its first sprite; an unknown name plays nothing.
        /// </summary>
        public void Play( string _AnimationName )
        {
            m_Playing = Array.FindIndex( m_Animations, a => a.name == _AnimationName );
            m_Timer = 0.0f;
        }
    }
}
