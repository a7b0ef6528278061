/*
 * Decides whether a file may be attached for a given category and supplies the matching open-file
 * dialog filter, both through a LimitedSizeAttachedFileHelper that is disposed after each call.
 * The extension check comes first and applies to every user. The size check is skipped for members
 * of the unlimited-attachments group. Each rejection shows a message box before returning false.
 */
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LimitedSizeAttachedFile;
using FileHandlingSettingsSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.FileHandlingSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FileHandlingSettings
{
    public class LimitedSizeAttachedFileValidator
    {
        public static bool CanIAddAttachment(IJalmeZoSession session, DS.OID categoryOID, long attachemntSize, string attachmnentName)
        {
            using (LimitedSizeAttachedFileHelper helper = new LimitedSizeAttachedFileHelper(session))
            {
                if (!helper.IsValidAttachmnentExtensions(attachmnentName, categoryOID))
                {
                    MessageBox.Show(
                        helper.InvalidFileTypeMessage(attachmnentName),
                        Resource.AddFileText,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                // The array holds the one group being checked, so element 0 of the result is the
                // answer for it. Members return here, after the extension check but before any
                // size check.
                if (session.IsUserInGroups(new DS.OID[] { FileHandlingSettingsSchema.UnlimitedAttachmentsGroupOID })[0])
                {
                    return true;
                }
                // Only users outside that group reach the size limit. A too-large file gets a
                // message built from its name and size.
                if (!helper.IsValidFileSize(attachemntSize))
                {
                    MessageBox.Show(
                        helper.InvalidFileSizeMessage(attachmnentName, attachemntSize),
                        Resource.ExceedsMaxSizeCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return false;
                }
            }
            return true;
        }

        public static string GetOpenDialogFilter(IJalmeZoSession session, DS.OID categoryOID)
        {
            using (LimitedSizeAttachedFileHelper helper = new LimitedSizeAttachedFileHelper(session))
            {
                // The filter is returned inside the using block, so the helper is disposed after
                // it has been built.
                return helper.GetOpenDialogFilter(categoryOID);
            }
        }
    }
}
