using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl
{
    /// <summary>
    /// The grid row that shows a field (null while the field is hidden) and whether the field is
    /// the document type's own (custom) field rather than an inherited one.
    /// </summary>
    public class FieldInfo
    {
        public FieldInfo()
        { }

        public FieldInfo(DataGridViewRow dgvr, bool custom)
        {
            DGVR = dgvr;
            Custom = custom;
        }

        public DataGridViewRow DGVR { get; set; }

        public bool Custom { get; set; }
    }
}
