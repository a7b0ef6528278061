using System;
using System.Windows.Forms;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Common part of the text cells: a TextBox whose text is the cell value (an empty text is
    /// null).
    /// </summary>
    public abstract class ControlsGridCellTextBoxBase : ControlsGridCellEditBase
    {
        /// <summary>
        /// Inner text box, null until CreateControl.
        /// </summary>
        protected TextBox TextBox;

        private string _Text;
        private bool _ReadOnly;

        /// <summary>
        /// Lets a subclass set up the new text box before its value is applied.
        /// </summary>
        protected virtual void InitializeTextBox(TextBox textBox)
        {
        }

        public override void CreateControl()
        {
            if (TextBox != null) return;
            TextBox = new TextBox();
            TextBox.SuspendLayout();
            TextBox.Location = this.DefaultLocation;
            TextBox.AccessibleName = this.AccessibleName;
            TextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TextBox.ReadOnly = _ReadOnly;
            InitializeTextBox(TextBox);
            TextBox.ResumeLayout();
            TextBox.Text = _Text ?? string.Empty;
            TextBox.TextChanged += new EventHandler(_TextBox_TextChanged);
            this.Control = TextBox;
        }

        private void _TextBox_TextChanged(object sender, EventArgs e)
        {
            this.ComponentValueChanged(this.ValueFromComponentInCell);
        }

        protected override object ValueFromComponentInCell
        {
            get
            {
                string text = TextBox == null ? _Text : TextBox.Text;
                return string.IsNullOrEmpty(text) ? null : text;
            }
            set
            {
                _Text = value == null ? null : value.ToString();
                if (TextBox != null && TextBox.Text != (_Text ?? string.Empty))
                    TextBox.Text = _Text ?? string.Empty;
            }
        }

        /// <summary>
        /// Empty when there is no text or only white space.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                string text = this.Value as string;
                return text == null || text.Trim().Length == 0;
            }
        }

        public override bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                if (TextBox != null)
                    TextBox.ReadOnly = value;
                this.RaiseReadOnlyChanged();
            }
        }
    }
}
