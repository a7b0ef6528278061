/*
 * Lets the user edit a list of strings as lines of text: the constructor sets the caption, the
 * info text and the initial lines, and Values splits the text back into items.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TextEditorForm
{
    using System.Windows.Forms;
    using System;

    public partial class TextEditorForm : Form
    {
        private bool _OneValuePerLine;

        public TextEditorForm(string formText, string infoText, string[] values, bool oneValuePerLine)
        {
            this.InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
            this._OneValuePerLine = oneValuePerLine;
            this.Text = formText;
            this._InfoLabel.Text = infoText;
            if (values != null)
            {
                // Null is skipped because string.Join throws on a null array.
                this.Values = values;
            }
        }

        public string[] Values
        {
            get
            {
                // Empty text yields null, not an empty array.
                if (string.IsNullOrEmpty(this._CollectionTextBox.Text))
                {
                    return null;
                }
                if (this._OneValuePerLine)
                {
                    // The text "a;b", a line break, then "c" gives a, b and c here; the line-break
                    // split below would give "a;b" and c instead.
                    return this._CollectionTextBox.Text.Replace(Environment.NewLine, ";").Split(new char[] { Convert.ToChar(";") }, StringSplitOptions.RemoveEmptyEntries);
                }
                return this._CollectionTextBox.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
            set
            {
                this._CollectionTextBox.Text = string.Join(Environment.NewLine, value);
            }
        }

        private void _CollectionTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects the whole text.
            if (e.Control && (e.KeyCode == Keys.A))
            {
                this._CollectionTextBox.SelectAll();
            }
        }
    }
}
