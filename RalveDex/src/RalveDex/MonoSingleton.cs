using UnityEngine;

namespace RalveDex
{
    /// <summary>
    /// Singleton d'un composant de la scène.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T m_Instance = null;

        /// <summary>
        /// Finds the scene's object of type T on first use, and again once that one has been destroyed
        /// (after a scene load).
        /// </summary>
        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType<T>();
                    if (m_Instance != null)
                    {
                        m_Instance.OnInstanceInit();
                    }
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Called on the object once it has been found as the instance.
        /// </summary>
        protected virtual void OnInstanceInit()
        {
        }
    }
}
