using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Column values of the attachment list: the file icon of each attachment and the marker of
    /// the main attachment; every other column comes from the grid's default provider.
    /// </summary>
    internal class AttachmentColumnValueProvider : BaseColumnValueProvider
    {
        private readonly AttachmentsCollection _Attachments;

        public AttachmentColumnValueProvider(IColumnValueProvider defaultColumnValueProvider, AttachmentsCollection attachments)
            : base(null, defaultColumnValueProvider)
        {
            _Attachments = attachments;
        }

        public override object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            if (rowObject != null && columnFieldSettings != null && columnFieldSettings.Attribute != null)
            {
                if (columnFieldSettings.Attribute.Name == "Icon")
                {
                    IAttachment attachment;
                    if (_Attachments.TryGetValue(rowObject.Id, out attachment))
                        return attachment.SmallImage;
                }
                else if (DS.TPropertyTagExtensions.IsEquals(columnFieldSettings.Attribute.Tag, AttachedFileExtender.Attributes.MainAttachment.Tag))
                {
                    IObjectPropertyHolder main = rowObject[AttachedFileExtender.Attributes.MainAttachment.Tag];
                    return (main != null && main.Exists && main.BoolValue) ? Resources.Image_SetMainAttach : null;
                }
            }
            return base.QueryCellValue(rowObject, columnFieldSettings, e);
        }
    }
}
