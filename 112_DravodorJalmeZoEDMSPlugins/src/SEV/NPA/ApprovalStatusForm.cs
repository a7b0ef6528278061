// No part held this dialog; written from its caller (NPADocumentForm, action "Approval status": it sets ProjectStatus, the NPA
// manager's status of the project, and Session, and shows it), from the title Resource.ActionNPAStatus and the send states
// Resource.SEVDeliveredStatus / SEVRegisteredStatus / SEVRejectedStatus, and from its sibling CloseStageForm: the letters sent for
// the project, each with its correspondent, the state of its SEV record and its due date, and the answers received.
using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA
{
    /// <summary>
    /// Shows how an NPA document goes through its approval: the letters sent and the answers received.
    /// </summary>
    public class ApprovalStatusForm : Form
    {
        private readonly ListView _ListViewLetters = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public ApprovalStatusForm()
        {
            Text = Resource.ActionNPAStatus;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            Width = 640;
            Height = 320;
            foreach (string column in new[] { "Correspondent", "Sent", "State", "Due date", "Answer" })
                _ListViewLetters.Columns.Add(column, 120);
            var buttonOK = new Button { Text = Resource.CloseStageForm_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(buttonOK);
            Controls.Add(_ListViewLetters);
            Controls.Add(buttons);
            AcceptButton = CancelButton = buttonOK;
            Load += _ApprovalStatusForm_Load;
        }

        /// <summary>The project's status (INPAManager.GetStatusForDocument).</summary>
        public NPAStatus ProjectStatus { get; set; }

        /// <summary>The session the correspondents' names are read with.</summary>
        public IJalmeZoSession Session { get; set; }

        private void _ApprovalStatusForm_Load(object sender, EventArgs e)
        {
            _ListViewLetters.Items.Clear();
            if (ProjectStatus == null || ProjectStatus.OutgoingLetters == null)
                return;
            var answers = (ProjectStatus.IncomingLetters ?? new IncomingNPA[0]).ToDictionary(l => DS.OIDExtensions.ToStringRepresentation(l.ID));
            foreach (OutgoingNPA letter in ProjectStatus.OutgoingLetters.OrderBy(l => l.RegDate))
            {
                Record record = letter.SentRecord;
                IncomingNPA answer = (letter.IncomingAnswersIDs ?? new DS.OID[0]).Select(id => DS.OIDExtensions.ToStringRepresentation(id))
                    .Where(answers.ContainsKey).Select(id => answers[id]).OrderByDescending(a => a.RegDateSource).FirstOrDefault();
                _ListViewLetters.Items.Add(new ListViewItem(new[]
                {
                    Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(letter.CorrespondentID) ? string.Empty : Session.GetObjectDisplayName(letter.CorrespondentID),
                    record == null || record.Sent == DateTime.MinValue ? string.Empty : record.Sent.ToString("g"),
                    record == null ? string.Empty : record.Rejected != DateTime.MinValue ? Resource.SEVRejectedStatus + " " + record.ErrorText
                        : record.Registered != DateTime.MinValue ? Resource.SEVRegisteredStatus + " " + record.CorrespondentRegNumber
                        : record.Delivered != DateTime.MinValue ? Resource.SEVDeliveredStatus : string.Empty,
                    letter.DueDate == DateTime.MinValue ? string.Empty : letter.DueDate.ToShortDateString(),
                    answer == null ? string.Empty : answer.ApprovalResult
                }) { Tag = letter.ID });
            }
        }
    }
}
