/*
 * Gives report-building code the message type, property lookup by tag and the session to work in.
 */
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.Reports
{
	public interface IReportHelperSite
	{
		MessageType MessageType
		{
			get;
		}

		DS.ObjectProperty GetProperty(DS.TPropertyTag propertyTag);

		ISession Session
		{
			get;
		}
	}
}
