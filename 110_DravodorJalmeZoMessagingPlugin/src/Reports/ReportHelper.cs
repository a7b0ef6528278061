namespace Dravodor.JalmeZo.Messaging.Plugin.Reports
{
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
    using Dravodor.JalmeZo.ObjectModel.Data;

    using MessAdpt = Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;

    /// <summary>
    /// report helper for ObjectModel representation
    /// </summary>
    public class ReportHelper
    {
        /// <summary>
        /// Builds the HTML body for report.
        /// </summary>
        /// <param name="reportMessage">The report message.</param>
        /// <returns></returns>
        public static string BuildHtmlBodyForReport(IObjectHolder reportMessage)
        {
            // Wraps the object holder in a site so the shared report builder can read its
            // category, properties and session.
            return MessAdpt.Reports.ReportHelper.BuildHtmlBodyForReport(
                new ReportHelperSite(reportMessage));
        }
    }

    /// <summary>
    /// report helper site for ObjectModel representation
    /// </summary>
    internal class ReportHelperSite : MessAdpt.Reports.IReportHelperSite
    {
        private IObjectHolder _ReportMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportHelperSite"/> class.
        /// </summary>
        /// <param name="reportMessage">The report message.</param>
        internal ReportHelperSite(IObjectHolder reportMessage)
        {
            _ReportMessage = reportMessage;
        }

        /// <summary>
        /// Gets the type of the message.
        /// </summary>
        public MessageType MessageType
        {
            get
            {
                // Checks run in a fixed order and the first category match wins. A category
                // inheriting from several report types therefore reports the earliest one, and
                // unrelated categories give None.
                if (_ReportMessage.Category.IsOrInheritedFrom(ReadReport.Category.OID))
                {
                    return MessageType.ReadReport;
                }

                if (_ReportMessage.Category.IsOrInheritedFrom(UnreadReport.Category.OID))
                {
                    return MessageType.NonReadReport;
                }

                if (_ReportMessage.Category.IsOrInheritedFrom(DeliveryReport.Category.OID))
                {
                    return MessageType.DeliveryReport;
                }

                if (_ReportMessage.Category.IsOrInheritedFrom(NondeliveryReport.Category.OID))
                {
                    return MessageType.NonDeliveryReport;
                }

                return MessageType.Message;
            }
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="propertyTag">The property tag.</param>
        /// <returns></returns>
        public DS.ObjectProperty GetProperty(DS.TPropertyTag propertyTag)
        {
            // Returns the property through the holder's indexer for any tag, whether or not the
            // property exists.
            return _ReportMessage[propertyTag].Property;
        }

        /// <summary>
        /// Gets the session.
        /// </summary>
        public JalmeZo.ApplicationServer.ISession Session
        {
            get { return _ReportMessage.Session.Session; }
        }
    }
}
