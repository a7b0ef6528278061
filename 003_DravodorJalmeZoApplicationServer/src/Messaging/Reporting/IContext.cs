/*
 * Reporting context that builds a non-delivery report for a source message and its recipients.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting
{
	public interface IContext : System.IDisposable
	{
		void CreateNonDeliveryReport(DS.OID sourceMessageOID, string subject, string body, AddressDescription2[] recipients);
	}
}
