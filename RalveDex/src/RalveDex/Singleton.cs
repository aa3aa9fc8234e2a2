using System;

namespace RalveDex
{
    /// <summary>
    /// Singleton d'une classe simple, créé une seule fois à la première demande.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>
    {
        private static T m_Instance = null;

        /// <summary>
        /// The instance is made through the type's protected constructor.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = (T)Activator.CreateInstance(typeof(T), true);
                }
                return m_Instance;
            }
        }
    }
}
