namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Coordination
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
    using OID = DS.OID;

    /// <summary>
    /// Page of a coordination point: its coordination result (agree, not agree, taken off from
    /// coordination) can be chosen; the date the document was examined is shown. The captions are the
    /// attributes' display names. Built in code (label beside each field).
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class InplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// Identity under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(InplaceForm).FullName;

        private static readonly OID[] _Results = { Result.AgreeOID, Result.NotAgreeOID, Result.TakenOffFromConcordanceOID };

        private readonly TableLayoutPanel _Table;
        private readonly Label _ResultLabel;
        private readonly ComboBox _ResultComboBox;
        private readonly Label _ExaminationDateLabel;
        private readonly Label _ExaminationDateValueLabel;
        private OID _InitialResult;
        private bool _Loading;

        public InplaceForm()
        {
            _Table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
            _Table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _Table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            _ResultComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
            _ExaminationDateValueLabel = new Label { AutoSize = true };
            _ResultLabel = _AddRow(_ResultComboBox);
            _ExaminationDateLabel = _AddRow(_ExaminationDateValueLabel);
            Controls.Add(_Table);

            _ResultComboBox.SelectedIndexChanged += _ResultComboBox_SelectedIndexChanged;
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
                _ResultLabel.Text = _Caption(CoordinatePoint.Attributes.CoordinationResult.Tag, CoordinatePoint.Attributes.CoordinationResult.Name);
                _ExaminationDateLabel.Text = _Caption(CoordinatePoint.Attributes.ExaminationDate.Tag, CoordinatePoint.Attributes.ExaminationDate.Name);

                _ResultComboBox.Items.Clear();
                string[] names = ObjectHolder.Session.GetObjectsDisplayNames(_Results);
                for (int i = 0; i < _Results.Length; i++)
                    _ResultComboBox.Items.Add(names[i]);

                var result = ObjectHolder[CoordinatePoint.Attributes.CoordinationResult.Tag];
                _InitialResult = result != null && result.Exists ? result.OID : default(OID);
                _ResultComboBox.SelectedIndex = Array.FindIndex(_Results, r => DS.OIDExtensions.IsEquals(r, _InitialResult));

                var date = ObjectHolder[CoordinatePoint.Attributes.ExaminationDate.Tag];
                _ExaminationDateValueLabel.Text = date != null && date.Exists ? date.DateValue.ToString("g") : string.Empty;
            }
            finally
            {
                _Loading = false;
            }
        }

        private string _Caption(DS.TPropertyTag tag, string attributeName)
        {
            var attribute = ObjectHolder.Category[tag];
            return attribute != null ? attribute.DisplayName : attributeName;
        }

        private void _ResultComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _ResultComboBox.SelectedIndex >= 0)
                ProcessValueChanged<OID>(CoordinatePoint.Attributes.CoordinationResult.Tag, _InitialResult, _Results[_ResultComboBox.SelectedIndex]);
        }

        private Label _AddRow(Control field)
        {
            int row = _Table.RowCount++;
            var caption = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 8, 3) };
            _Table.Controls.Add(caption, 0, row);
            _Table.Controls.Add(field, 1, row);
            return caption;
        }
    }
}
