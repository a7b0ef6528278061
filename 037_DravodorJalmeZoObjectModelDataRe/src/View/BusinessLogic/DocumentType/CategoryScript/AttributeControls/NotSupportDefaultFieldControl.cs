using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Shown instead of an editor when the field can have no default value; the form sets the
    /// reason in <see cref="InfoLabel"/>.
    /// </summary>
    public class NotSupportDefaultFieldControl : UserControl
    {
        public readonly Label InfoLabel;

        public NotSupportDefaultFieldControl()
        {
            InfoLabel = new Label { Dock = DockStyle.Fill, Padding = new Padding(12, 6, 12, 0) };
            Controls.Add(InfoLabel);
            FontApplier.ApplyFont(this);
        }
    }
}
