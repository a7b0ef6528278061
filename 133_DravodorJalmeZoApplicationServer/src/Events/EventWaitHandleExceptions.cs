using System.Runtime.CompilerServices;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
    /// <summary>
    /// GenerateEvents reports whether events are produced at all; ContextMarker holds the contexts
    /// currently set through IEventManagerMarks.
    /// </summary>
    internal interface IEventManagerInternal
    {
        bool GenerateEvents { get; }

        string[] ContextMarker { get; }
    }

    /// <summary>
    /// Marks are kept until removed, so each MarkEvents call needs a matching UnMarkEvents with the
    /// same contexts, or later events keep carrying them.
    /// </summary>
    internal interface IEventManagerMarks
    {
        /// <summary>
        /// Marks all events that will be created afterwards with these contexts.
        /// In case there event that was being generated they will also be marked.
        /// No new events will be dropped.
        /// </summary>
        /// <param name="contexts">Contexts to marks.</param>
        void MarkEvents(params string[] contexts);

        /// <summary>
        /// Remove the marks (vi its parameters contexts) from events that will be created from this point in time.
        /// </summary>
        /// <param name="contexts">Contexts to remove.</param>
        void UnMarkEvents(params string[] contexts);
    }
}
