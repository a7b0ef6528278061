/*
 * Holds the caption, message, index and source of one event entry.
 */
namespace Dravodor.JalmeZo.ApplicationServer.EventLogDictionary
{
	public class EventData
	{
		public string Caption { get; set; }

		public string Message { get; set; }

		public int Index { get; set; }

		public string Source { get; set; }
	}
}
