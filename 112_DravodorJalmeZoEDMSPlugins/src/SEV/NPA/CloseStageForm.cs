// No part held this dialog; written from its caller (NPADocumentForm, action "Close stage": it sets CurrentStage, shows
// the dialog and, for the final stage 3, passes StateRegNumber and StateRegDate to INPAManager.CloseStage), from the
// titles Resource.CloseStageHeadTitle / CloseStageHeadTitleFinal and from its sibling SetNewDueDateForm.
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA
{
    /// <summary>
    /// Confirms closing the current stage of an NPA document; the final stage asks for the state
    /// registration number and date.
    /// </summary>
    public class CloseStageForm : Form
    {
        private readonly Label _LabelMain = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(6) };
        private readonly TableLayoutPanel _Fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 2, Height = 60 };
        private readonly TextBox _TextBoxNumber = new TextBox { Dock = DockStyle.Fill };
        private readonly DateTimePicker _DateTimePickerDate = new DateTimePicker { Dock = DockStyle.Fill };
        private int _CurrentStage;

        public CloseStageForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Width = 420;
            Height = 180;

            _Fields.Controls.Add(new Label { Text = Resource.CloseStageForm_StateRegNumber, AutoSize = true }, 0, 0);
            _Fields.Controls.Add(_TextBoxNumber, 1, 0);
            _Fields.Controls.Add(new Label { Text = Resource.CloseStageForm_StateRegDate, AutoSize = true }, 0, 1);
            _Fields.Controls.Add(_DateTimePickerDate, 1, 1);

            var buttonOK = new Button { Text = Resource.CloseStageForm_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var buttonCancel = new Button { Text = Resource.CloseStageForm_Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(buttonOK);
            buttons.Controls.Add(buttonCancel);

            Controls.Add(_Fields);
            Controls.Add(_LabelMain);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            FormClosing += _CloseStageForm_FormClosing;
        }

        /// <summary>
        /// The stage being closed (the document's NPAStage value); stage 3 is the final one.
        /// </summary>
        public int CurrentStage
        {
            get { return _CurrentStage; }
            set
            {
                _CurrentStage = value;
                bool final = value == (int)NPAStage.StateRegistration;
                Text = _LabelMain.Text = string.Format(final ? Resource.CloseStageHeadTitleFinal : Resource.CloseStageHeadTitle, (NPAStage)value);
                _Fields.Visible = final;
            }
        }

        /// <summary>State registration number (final stage).</summary>
        public string StateRegNumber { get; private set; }

        /// <summary>State registration date (final stage).</summary>
        public DateTime StateRegDate { get; private set; }

        private void _CloseStageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK || !_Fields.Visible)
                return;

            StateRegNumber = _TextBoxNumber.Text.Trim();
            StateRegDate = _DateTimePickerDate.Value;
        }
    }
}
