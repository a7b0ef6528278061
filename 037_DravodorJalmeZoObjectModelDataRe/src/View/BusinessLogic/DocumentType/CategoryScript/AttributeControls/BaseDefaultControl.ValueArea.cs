using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    public partial class BaseDefaultControl
    {
        /// <summary>
        /// Places the editor of the default value above the "from the parent document" controls,
        /// moving them down by the editor's height.
        /// </summary>
        protected void InsertValueArea(Control valueArea)
        {
            int offset = valueArea.Height + 6;
            foreach (Control control in Controls)
            {
                control.Top += offset;
            }
            valueArea.Location = new Point(12, 3);
            valueArea.Width = _FieldTextBox.Width;
            valueArea.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(valueArea);
            Height += offset;
        }
    }
}
