using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// A small borderless window with one line of text that follows the mouse, for example while
    /// a tab is dragged. It never takes the focus.
    /// </summary>
    internal class FloatingPopupTextForm : Form
    {
        private readonly Label _Label;

        public FloatingPopupTextForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = SystemColors.Info;
            _Label = new Label { Dock = DockStyle.Fill, ForeColor = SystemColors.InfoText };
            Controls.Add(_Label);
        }

        public bool IsVisible
        {
            get { return Visible; }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Shows the text in the given screen rectangle.
        /// </summary>
        public void ShowPopup(Rectangle bounds, string text)
        {
            _Label.Text = text;
            Bounds = bounds;
            Show();
        }

        public void HidePopup()
        {
            Hide();
        }
    }
}
