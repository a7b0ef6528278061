using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting
{
    /// <summary>
    /// Defines mechanism to handle generated reports
    /// </summary>
    public interface IContext: IDisposable
    {
        /// <summary>
        /// Creates a non-delivery reports for the given recipients
        /// </summary>
        /// <param name="sourceMessageOID">Source message object identifier</param>
        /// <param name="subject">Subject</param>
        /// <param name="body">Body</param>
        /// <param name="recipients">Recipients</param>
        void CreateNonDeliveryReport(Dravodor.Everest.DS.OID sourceMessageOID, string subject, string body, AddressDescription2[] recipients);
    }
}
