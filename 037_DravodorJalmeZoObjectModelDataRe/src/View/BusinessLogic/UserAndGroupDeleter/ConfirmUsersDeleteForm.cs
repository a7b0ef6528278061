namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserAndGroupDeleter
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DeleterResources = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserAndGroupDeleter.Resources;

    /// <summary>
    /// Asks the user to confirm the deletion of the listed users.
    /// ShowDialog returns OK when the user agreed to delete them.
    /// The controls are built in code (question, list of names, count, OK/Cancel).
    /// </summary>
    public class ConfirmUsersDeleteForm : Form
    {
        private readonly Label _QuestionLabel;
        private readonly Label _NamesLabel;
        private readonly ListBox _NamesListBox;
        private readonly Label _CountLabel;
        private readonly Button _OkButton;
        private readonly Button _CancelButton;

        public ConfirmUsersDeleteForm(string[] names)
        {
            if (names == null)
                names = new string[0];

            Text = DeleterResources.MsgBoxCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 260);

            _QuestionLabel = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 32, Padding = new Padding(8, 8, 8, 0), Text = DeleterResources.DeleteConfirmation };
            _NamesLabel = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 20, Padding = new Padding(8, 0, 8, 0), Text = Resources.NamesText };
            _NamesListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            _NamesListBox.Items.AddRange(names);
            _CountLabel = new Label { AutoSize = false, Dock = DockStyle.Bottom, Height = 20, Padding = new Padding(8, 0, 8, 0), Text = Resources.CountText + " " + names.Length };

            _OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 24) };
            _CancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 24) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            buttons.Controls.Add(_CancelButton);
            buttons.Controls.Add(_OkButton);

            var listPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
            listPanel.Controls.Add(_NamesListBox);

            Controls.Add(listPanel);
            Controls.Add(_CountLabel);
            Controls.Add(buttons);
            Controls.Add(_NamesLabel);
            Controls.Add(_QuestionLabel);

            AcceptButton = _OkButton;
            CancelButton = _CancelButton;
        }
    }
}
