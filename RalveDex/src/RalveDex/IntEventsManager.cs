namespace RalveDex
{
    /// <summary>
    /// Gestionnaire des évènements à argument entier (tour, pin, déplacement).
    /// </summary>
    public class IntEventsManager : EventsManager<IntEventsManager, int>
    {
        /// <summary>
        /// Protected so that only the singleton base creates the instance.
        /// </summary>
        protected IntEventsManager()
        {
        }
    }
}
