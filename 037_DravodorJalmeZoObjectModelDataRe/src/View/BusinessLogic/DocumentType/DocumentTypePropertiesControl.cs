using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
    /// <summary>
    /// Inplace form of a document type: its display name, description and whether it is
    /// abstract (no documents of it can be created). Each caption is the display name of the
    /// attribute it stands for.
    /// </summary>
    [ToolboxItem(false)]
    public class DocumentTypePropertiesControl : BasePropertiesControl
    {
        private readonly TableLayoutPanel _Layout;
        private readonly List<Control> _Fields = new List<Control>();
        private readonly Dictionary<Control, object> _InitialValues = new Dictionary<Control, object>();
        private bool _Loading;

        public DocumentTypePropertiesControl()
        {
            _Layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            _Layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(_Layout);

            _AddField(new TextBox(), ObjectPropertyTags.DisplayName);
            _AddField(new TextBox { Multiline = true, Height = 80 }, ObjectPropertyTags.Description);
            _AddField(new CheckBox(), CategoryPropertyTags.Abstract);
        }

        private void _AddField(Control field, DS.TPropertyTag tag)
        {
            field.Tag = tag;
            field.Dock = DockStyle.Fill;
            var checkBox = field as CheckBox;
            if (checkBox != null)
                checkBox.CheckedChanged += _Field_ValueChanged;
            else
                field.TextChanged += _Field_ValueChanged;
            _Layout.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Left });
            _Layout.Controls.Add(field);
            _Fields.Add(field);
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _Loading = true;
            try
            {
                foreach (Control field in _Fields)
                {
                    var tag = (DS.TPropertyTag)field.Tag;
                    IAttributeDescriptionHolder attribute = ObjectHolder.Category[tag];
                    _Layout.GetControlFromPosition(0, _Layout.GetRow(field)).Text =
                        attribute != null ? attribute.DisplayName : string.Empty;

                    IObjectPropertyHolder property = ObjectHolder[tag];
                    var checkBox = field as CheckBox;
                    if (checkBox != null)
                    {
                        bool value = property.Exists && property.BoolValue;
                        _InitialValues[field] = value;
                        checkBox.Checked = value;
                        checkBox.Enabled = !ReadOnly;
                    }
                    else
                    {
                        string value = property.Exists ? property.StringValue : string.Empty;
                        _InitialValues[field] = value;
                        field.Text = value;
                        ((TextBox)field).ReadOnly = ReadOnly;
                    }
                }
            }
            finally
            {
                _Loading = false;
            }
        }

        private void _Field_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;
            var field = (Control)sender;
            var tag = (DS.TPropertyTag)field.Tag;
            var checkBox = field as CheckBox;
            if (checkBox != null)
                ProcessValueChanged(tag, (bool)_InitialValues[field], checkBox.Checked);
            else
                ProcessValueChanged(tag, (string)_InitialValues[field], field.Text);
        }
    }
}
