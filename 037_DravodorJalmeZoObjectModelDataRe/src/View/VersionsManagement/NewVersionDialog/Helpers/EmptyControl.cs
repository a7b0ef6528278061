using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog.Helpers
{
    /// <summary>
    /// Panel laid over the preview box that shows a message (no files, too many files, ...) in
    /// place of a preview form.
    /// </summary>
    public class EmptyControl : UserControl
    {
        public EmptyControl()
        {
            LabelMessage = new Label();
            LabelMessage.Dock = DockStyle.Fill;
            LabelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(LabelMessage);
        }

        /// <summary>
        /// The label that shows the message.
        /// </summary>
        public Label LabelMessage { get; private set; }
    }
}
