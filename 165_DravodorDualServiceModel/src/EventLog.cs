using System;
using System.Diagnostics;

namespace Dravodor.DualServiceModel
{
    /// <summary>
    /// A implementation of the .NET diagnostics event log, hiding
    /// console specific details to the consumer. Entries are always written
    /// into the event log, and in console mode into the console as well.
    /// </summary>
    public class EventLog
        : global::System.Diagnostics.EventLog
    {
        /// <summary>
        /// The original event log.
        /// </summary>
        private System.Diagnostics.EventLog _UnderlyingEventLog;

        /// <summary>
        /// The underlying event log.
        /// </summary>
        public System.Diagnostics.EventLog UnderlyingEventLog
        {
            get
            {
                return _UnderlyingEventLog;
            }
        }

        /// <summary>
        /// Initializes a new instance of the EventLog class.
        /// </summary>
        /// <param name="eventLog">The underlying event log</param>
        public EventLog(System.Diagnostics.EventLog eventLog)
            : base(eventLog.Log, eventLog.MachineName, eventLog.Source)
        {
            // Keeps the log that was passed in; writes through this instance use the copy built
            // from its Log, MachineName and Source.
            _UnderlyingEventLog = eventLog;
        }

        /// <summary>
        /// Writes a new event.
        /// </summary>
        /// <param name="Message">The message to write</param>
        public void WriteEntry(string Message)
        {
            // Routes to the static overload so the console echo happens. This method hides the
            // base instance method, so a call through a System.Diagnostics.EventLog reference
            // skips the console.
            EventLog.WriteEntry((System.Diagnostics.EventLog)this, Message);
        }

        /// <summary>
        /// Writes a new event.
        /// </summary>
        /// <param name="Message">The message to write</param>
        /// <param name="Type">Type of the message to log</param>
        public void WriteEntry(string Message, EventLogEntryType Type)
        {
            EventLog.WriteEntry((System.Diagnostics.EventLog)this, Message, Type);
        }

        /// <summary>
        /// Writes a new event.
        /// </summary>
        /// <param name="Source">Source of the event</param>
        /// <param name="Message">The message to write</param>
        public static void WriteEntry(string Source, string Message)
        {
            WriteEntry(Source, Message, EventLogEntryType.Information);
        }

        /// <summary>
        /// Writes a new event.
        /// </summary>
        /// <param name="Source">Source of the event</param>
        /// <param name="Message">The message to write</param>
        /// <param name="Type">Type of the message to log</param>
        public static void WriteEntry(string Source, string Message, EventLogEntryType Type)
        {
            // log on windows
            global::System.Diagnostics.EventLog.WriteEntry(Source, Message, Type);

            // log on console (if any)
            ConsoleWriteEntry(Source, Message, Type);
        }

        /// <summary>
        /// Writes a new event.
        /// </summary>
        /// <param name="EventLog">The event log</param>
        /// <param name="Message">The message to write</param>
        public static void WriteEntry(System.Diagnostics.EventLog EventLog, string Message)
        {
            // Entries without a type default to Information, matching the base class.
            WriteEntry(EventLog, Message, EventLogEntryType.Information);
        }

        /// <summary>
        /// Writes a new event.
        /// </summary>
        /// <param name="EventLog">The event log</param>
        /// <param name="Message">The message to write</param>
        /// <param name="Type">Type of the message to log</param>
        public static void WriteEntry(System.Diagnostics.EventLog EventLog, string Message, EventLogEntryType Type)
        {
            // log into the event log
            EventLog.WriteEntry(Message, Type);

            // console output
            ConsoleWriteEntry(EventLog.Source, Message, Type);
        }

        /// <summary>
        /// Writes the event to the console.
        /// </summary>
        /// <param name="Source">Source of the event</param>
        /// <param name="Message">The message to write</param>
        /// <param name="Type">Type of the message to log</param>
        private static void ConsoleWriteEntry(string Source, string Message, EventLogEntryType Type)
        {
            if (Controller.UserInteractive)
            {
                // The output format is "Source: Type: Message", for example "Svc: Error: disk
                // full".
                Console.WriteLine("{0}: {1}: {2}", Source, Type.ToString(), Message);
            }
        }
    }
}
