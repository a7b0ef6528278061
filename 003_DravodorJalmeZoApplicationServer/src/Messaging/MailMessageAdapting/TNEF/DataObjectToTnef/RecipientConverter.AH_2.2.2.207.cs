
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef;
using DS;

using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
    /// <summary>
    /// Writes one mail recipient's stored properties as a single row in a TNEF attachment.
    /// </summary>
    internal class RecipientConverter:ObjectConverter
    {
        #region constructor

        public RecipientConverter(IManager manager, DS.IObject dataObject):
            base(manager, dataObject) { }

        #endregion

        #region override methods

        /// <summary>
        /// Saves all the relevant attributes of the <see cref="IObject"/> instance
        /// in the tnef file.  Excludes attributes not relevant to the tnef format.
        /// </summary>
        /// <param name="tnefWriter">The writer that writes the file.</param>
        /// <param name="tnefAttributeTag">The TNEF attribute tag to use.</param>
        /// <param name="tnefAttributeLevel">The TNEF attribute level to use.</param>
        public override void SaveTo(TnefWriter tnefWriter, TnefAttributeTag tnefAttributeTag, TnefAttributeLevel tnefAttributeLevel)
        {
            // Sets the Tag list for all recipient Properties.
            PropertyTagSet tags = new PropertyTagSet();
            GetAllTags(tags);
            DS.TPropertyTag[] keys = tags.GetKeyArray();
            // This set starts empty and is filled through GetAllProps. Its contents are what
            // WriteProps writes.
            PropertyTagSet<DS.ObjectProperty> propertiesInfo = new PropertyTagSet<DS.ObjectProperty>();
            DS.ObjectProperty[] props = GetAllProps(keys, propertiesInfo);
            // Each call opens exactly one row, so the properties written next belong to this
            // recipient. WriteProps must come after StartRow.
            tnefWriter.StartRow();
            WriteProps(tnefWriter, propertiesInfo);
        }

        /// <summary>
        /// Determines whether a given tag will not be used in the recipient.
        /// </summary>
        /// <param name="tag">The tag to consider.</param>
        /// <returns>A value indicating whether the tag should be excluded from recipients.</returns>
        public override bool IsTagExcluded(DS.TPropertyTag tag)
        {
            // Both entry-identifier tags are left out so that only properties meaningful to mail
            // clients reach the TNEF row. Every other tag follows the base exclusion rules.
            if (tag.IsEquals(Recipient.PR_RECIPIENT_ENTRYID) || tag.IsEquals(Recipient.PR_RECIPIENT_ENTRYID_OID))
                return true;
            else
                return base.IsTagExcluded(tag);
        }

        #endregion
    }
}
