/*
 * Finds the attachment of a report message whose long file name exactly equals the given name, and
 * exposes its ID.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2
{
    internal class SettingsFile
    {
        public SettingsFile(IJalmeZoSession session, DS.OID reportID, string fileName)
        {
            // Starts as Unspecified, so no match or a null result leaves AttachID unspecified.
            AttachID = ApplicationServer.Converters.OID.Unspecified;
            IRestrictionHelper rHelper = new PropertyRestrictionHelper(Attachment.PR_ATTACH_LONG_FILENAME, fileName,
                                                                       DS.relopEQ.ConstVal);
            TableRestrictionHelper rHelperContatner = new TableRestrictionHelper(DS.resProperty.ConstVal,
                                                                             rHelper);
            // Searches only the report's message attachments, restricted by an equality test on
            // the long file name. When several match, the first one returned is taken.
            DS.OID[] oAttachIDs = session.ObjectDataManager.GetChildren(new[] { reportID },
                                                                        new[] { Message.PR_MESSAGE_ATTACHMENTS },
                                                                        rHelperContatner, true,
                                                                        true);
            if (oAttachIDs != null && oAttachIDs.Length > 0)
                AttachID = oAttachIDs[0];
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public DS.OID AttachID { get; private set;}
    }
}
