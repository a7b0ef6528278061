namespace Dravodor.JalmeZo.ExternalModules.History.Interfaces
{
    /// <summary>
    /// Event analyzer that generates history entry.
    /// </summary>
    public interface IEventAnalyzer
    {
        /// <summary>
        /// Analyzes the specified event to determine whether it
        /// impies adding a history entry.
        /// </summary>
        /// <param name="_event">The event being analyzed.</param>
        /// <param name="eventObject">The event object.</param>
        /// <param name="eventObjectCategory">
        /// The category of the event object.
        /// </param>
        /// <param name="eventInformation">Upon the return
        /// contains the information about the event such as
        /// how to stringify the event, or which additional properties
        /// describe the entry.</param>
        void Analyze (DS.Events._Event _event, 
                DS.OID eventObject,
                DS.OID eventObjectCategory,
                IEventInformation eventInformation);
    }
}
