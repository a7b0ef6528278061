using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;

using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    /// <summary>
    /// Inplace form of a category object: its unique name (editable only while the category is
    /// new), display name and description. Each label is the display name of the attribute it
    /// stands for.
    /// </summary>
    [ToolboxItem(false)]
    public class CategoryForm : BasePropertiesControl
    {
        public static readonly string UniqueName = typeof(CategoryForm).FullName;

        private readonly TableLayoutPanel _Layout;
        private readonly TextBox _UniqueNameTextBox;
        private readonly Dictionary<TextBox, string> _InitialValues = new Dictionary<TextBox, string>();
        private readonly Dictionary<TextBox, Label> _Labels = new Dictionary<TextBox, Label>();
        private bool _Loading;

        public CategoryForm()
        {
            _Layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _Layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(_Layout);

            _UniqueNameTextBox = _AddField(CategoryPropertyTags.UniqueName, false);
            _AddField(ObjectPropertyTags.DisplayName, false);
            _AddField(ObjectPropertyTags.Description, true);
        }

        private TextBox _AddField(DS.TPropertyTag tag, bool multiline)
        {
            var textBox = new TextBox { Tag = tag, Dock = DockStyle.Fill, Multiline = multiline, Height = multiline ? 80 : 20 };
            textBox.TextChanged += _TextBox_TextChanged;
            var label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
            _Labels[textBox] = label;
            _Layout.Controls.Add(label);
            _Layout.Controls.Add(textBox);
            _InitialValues[textBox] = string.Empty;
            return textBox;
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _Loading = true;
            try
            {
                foreach (TextBox textBox in new List<TextBox>(_InitialValues.Keys))
                {
                    var tag = (DS.TPropertyTag)textBox.Tag;
                    IAttributeDescriptionHolder attribute = ObjectHolder.Category[tag];
                    _Labels[textBox].Text =
                        attribute != null ? attribute.DisplayName : string.Empty;

                    IObjectPropertyHolder property = ObjectHolder[tag];
                    _InitialValues[textBox] = property.Exists ? property.StringValue : string.Empty;
                    textBox.Text = _InitialValues[textBox];
                    textBox.ReadOnly = ReadOnly;
                }
                _UniqueNameTextBox.ReadOnly = ReadOnly || !IsNew;
            }
            finally
            {
                _Loading = false;
            }
        }

        private void _TextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }
            var textBox = (TextBox)sender;
            ProcessValueChanged((DS.TPropertyTag)textBox.Tag, _InitialValues[textBox], textBox.Text);
        }
    }
}
