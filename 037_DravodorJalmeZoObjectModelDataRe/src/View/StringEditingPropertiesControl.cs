using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// Property panel that edits one string attribute of the object in a single text box, framed by
    /// a group box with a label. Derived panels name the attribute and the captions and call
    /// _InitTextBox when they are activated; the edited text is saved with the other modified
    /// properties.
    /// </summary>
    [ToolboxItem(false)]
    public class StringEditingPropertiesControl : BasePropertiesControl
    {
        private readonly string _AttributeName;
        private readonly GroupBox _GroupBox;
        private readonly Label _Label;
        private readonly TextBox _TextBox;
        private string _InitialValue;

        protected StringEditingPropertiesControl(string attributeName, string groupBoxText, string labelText)
        {
            _AttributeName = attributeName;

            _GroupBox = new GroupBox { Text = groupBoxText, Dock = DockStyle.Top, Height = 52 };
            _Label = new Label { Text = labelText, AutoSize = true, Location = new System.Drawing.Point(8, 22) };
            _TextBox = new TextBox
            {
                Location = new System.Drawing.Point(120, 19),
                Width = 220,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            _GroupBox.Controls.Add(_Label);
            _GroupBox.Controls.Add(_TextBox);
            Controls.Add(_GroupBox);
        }

        /// <summary>
        /// Shows the attribute's current value (an edit not yet saved wins over the stored value)
        /// and starts tracking the changes made in the text box.
        /// </summary>
        protected void _InitTextBox()
        {
            _TextBox.TextChanged -= _TextBox_TextChanged;

            IObjectPropertyHolder property = ObjectHolder[_AttributeName];
            _InitialValue = property.Exists ? property.StringValue : null;

            object modified;
            _TextBox.Text = ModifiedProperties.TryGetValue(_AttributeName, out modified) ? (string)modified : _InitialValue;
            _TextBox.ReadOnly = ReadOnly;

            _TextBox.TextChanged += _TextBox_TextChanged;
        }

        private void _TextBox_TextChanged(object sender, System.EventArgs e)
        {
            ProcessValueChanged(_AttributeName, _InitialValue ?? string.Empty, _TextBox.Text);
        }
    }
}
