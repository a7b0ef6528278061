namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using ReservedNumber = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ReservedNumber;

    /// <summary>
    /// Page of a reserved number: its number and whether it is used can be edited; the numerator
    /// it belongs to and the document it was given to are shown. Built in code (label beside each
    /// field).
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ReservedNumberEditorInplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// Identity and display texts under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(ReservedNumberEditorInplaceForm).FullName;
        public static string FormName = Resources.ReservedNumberFormName;
        public static string Description = Resources.ReservedNumberFormDescription;

        private readonly NumericUpDown _NumberUpDown;
        private readonly CheckBox _UsedCheckBox;
        private readonly Label _NumeratorValueLabel;
        private readonly Label _DocumentValueLabel;
        private int _InitialNumber;
        private bool _InitialUsed;
        private bool _Loading;

        public ReservedNumberEditorInplaceForm()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            _NumberUpDown = new NumericUpDown { Minimum = 0, Maximum = int.MaxValue, Width = 120 };
            _UsedCheckBox = new CheckBox { AutoSize = true };
            _NumeratorValueLabel = new Label { AutoSize = true };
            _DocumentValueLabel = new Label { AutoSize = true };

            _AddRow(table, Resources.ReservedNumberNumberText, _NumberUpDown);
            _AddRow(table, Resources.ReservedNumberUsedText, _UsedCheckBox);
            _AddRow(table, Resources.ReservedNumberNumeratorText, _NumeratorValueLabel);
            _AddRow(table, Resources.ReservedNumberDocumentText, _DocumentValueLabel);
            Controls.Add(table);

            _NumberUpDown.ValueChanged += _NumberUpDown_ValueChanged;
            _UsedCheckBox.CheckedChanged += _UsedCheckBox_CheckedChanged;
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _Loading = true;
            try
            {
                IObjectPropertyHolder number = ObjectHolder[ReservedNumber.Attributes.Number.Tag];
                _InitialNumber = number != null && number.Exists ? number.IntValue : 0;
                _NumberUpDown.Value = Math.Max(0, _InitialNumber);

                IObjectPropertyHolder used = ObjectHolder[ReservedNumber.Attributes.Used.Tag];
                _InitialUsed = used != null && used.Exists && used.BoolValue;
                _UsedCheckBox.Checked = _InitialUsed;

                _NumeratorValueLabel.Text = _DisplayName(ReservedNumber.Attributes.Numerator.Tag);
                _DocumentValueLabel.Text = _DisplayName(ReservedNumber.Attributes.Document.Tag);
            }
            finally
            {
                _Loading = false;
            }
        }

        private string _DisplayName(DS.TPropertyTag tag)
        {
            IObjectPropertyHolder reference = ObjectHolder[tag];
            if (reference == null || !reference.Exists)
                return string.Empty;
            string[] names = ObjectHolder.Session.GetObjectsDisplayNames(new[] { reference.OID });
            return names != null && names.Length > 0 ? names[0] : string.Empty;
        }

        private void _NumberUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading)
                ProcessValueChanged<int>(ReservedNumber.Attributes.Number.Tag, _InitialNumber, (int)_NumberUpDown.Value);
        }

        private void _UsedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading)
                ProcessValueChanged<bool>(ReservedNumber.Attributes.Used.Tag, _InitialUsed, _UsedCheckBox.Checked);
        }

        private static void _AddRow(TableLayoutPanel table, string caption, Control field)
        {
            int row = table.RowCount++;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 8, 3) }, 0, row);
            table.Controls.Add(field, 1, row);
        }
    }
}
