using System.Collections.Generic;

namespace RalveDex.ItemManager
{
    /// <summary>
    /// Singleton qui tient une liste d'éléments.
    /// </summary>
    public class ManagerSingleton<T, U> : Singleton<T> where T : ManagerSingleton<T, U>
    {
        protected List<U> m_Elements = new List<U>();

        public virtual void Add(U _Element)
        {
            m_Elements.Add(_Element);
        }

        public virtual void Remove(U _Element)
        {
            m_Elements.Remove(_Element);
        }
    }
}
