using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.EventLogDictionary
{
	/// <summary>
	/// Provides functionality to write objects of type event data object to a
	/// dedicated placeholder.
	/// </summary>
	public class EventLogWriter
	{
		#region Fields & Properties
		private readonly ISession _Session;

		private readonly DS.OID _EventFolderOID;
		#endregion

		#region EventLogWriter members

		/// <summary>
		/// Initializes a new instance of the <see cref="EventLogWriter"/> class.
		/// </summary>
		/// <param name="eventFolderOID">The OID of the folder the events should be created in.</param>
		/// <param name="session">The session to be used.</param>
		public EventLogWriter(ISession session, DS.OID eventFolderOID)
		{
			// Neither argument is checked here; a null session fails only when an event is
			// written.
			_Session = session;
			_EventFolderOID = eventFolderOID;
		}

		/// <summary>
		/// Writes the event, specified by the parameters to the
		/// event log folder.
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="message">The message.</param>
		/// <param name="source">The source.</param>
		/// <param name="type">The <see cref="EventType"/></param>
		public void WriteEvent(string caption, string message, string source, EventType type)
		{
			this.WriteEvent(type, new EventData { Caption = caption, Message = message, Source = source });
		}

		/// <summary>
		/// Writes the event by converting the event type <see cref="EventData" /> into the event log folder
		/// </summary>
		/// <param name="type"></param>
		/// <param name="data"></param>
		public void WriteEvent(EventType type, EventData data)
		{
			// Information is the default, so every type other than Warning and Error is stored in
			// the information category.
			DS.OID eventCategoryOID = Schema.Categories.CategoryEventLogDocumentInformation.OID;
			switch (type)
			{
				case EventType.Warning:
					eventCategoryOID = Schema.Categories.CategoryEventLogDocumentWarning.OID;
					break;
				case EventType.Error:
					eventCategoryOID = Schema.Categories.CategoryEventLogDocumentError.OID;
					break;
			}

			// Creates one object per event inside the folder's container contents.
			_Session.ObjectDataManager.CreateObject(
				_EventFolderOID, MessagesFolder.PR_CONTAINER_CONTENTS,
				ObjectPropertyBuilder.Create(eventCategoryOID, PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(data.Caption, PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(System.Text.Encoding.Unicode.GetBytes(data.Message), Schema.Attributes.Content.Tag),
				ObjectPropertyBuilder.Create(data.Source, Schema.Attributes.Source.Tag)
			);
		}
		#endregion

		#region EventLogWriter helper members
		/// <summary>
		/// Writes information events to the log
		/// </summary>
		/// <param name="data"></param>
		public void WriteInformation(EventData data)
		{
			this.WriteEvent(EventType.Information, data);
		}

		/// <summary>
		/// Write warnings to the log
		/// </summary>
		/// <param name="data"></param>
		public void WriteWarning(EventData data)
		{
			this.WriteEvent(EventType.Warning, data);
		}

		/// <summary>
		/// Write errors to the log
		/// </summary>
		/// <param name="data"></param>
		public void WriteError(EventData data)
		{
			this.WriteEvent(EventType.Error, data);
		}
		#endregion

		#region EventLogWriter static helper
		/// <summary>
		/// Writes the event, specified by the parameters to the
		/// event log folder.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="eventFolderOID">The OID of the folder the events should be created in.</param>
		/// <param name="type"></param>
		/// <param name="data"></param>
		public static void WriteEvent(ISession session, DS.OID eventFolderOID, EventType type, EventData data)
		{
			// Creates a new writer for each call, which is enough since a writer holds no state
			// besides its arguments.
			EventLogWriter writer = new EventLogWriter(session, eventFolderOID);
			writer.WriteEvent(type, data);
		}

		public static void WriteInformation(ISession session, DS.OID eventFolderOID, EventData data)
		{
			WriteEvent(session, eventFolderOID, EventType.Information, data);
		}

		public static void WriteWarning(ISession session, DS.OID eventFolderOID, EventData data)
		{
			WriteEvent(session, eventFolderOID, EventType.Warning, data);
		}

		public static void WriteError(ISession session, DS.OID eventFolderOID, EventData data)
		{
			WriteEvent(session, eventFolderOID, EventType.Error, data);
		}
		#endregion
	}
}
