namespace RalveDex
{
    /// <summary>
    /// Gestionnaire des évènements de changement de vue.
    /// </summary>
    public class ViewEventsManager : EventsManager<ViewEventsManager, global::UIViews.UIViewDisplay>
    {
        /// <summary>
        /// Protected so that only the singleton base creates the instance.
        /// </summary>
        protected ViewEventsManager()
        {
        }
    }
}
