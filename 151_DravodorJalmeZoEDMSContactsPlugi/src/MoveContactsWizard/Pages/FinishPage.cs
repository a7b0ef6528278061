/*
 * Last wizard page: on display it reports how many contacts were selected for moving, and on
 * validation it can send the user back to the start.
 */
namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard.Pages;

    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class FinishPage : Dravodor.FUIS.Wizard.Page
    {
        public SelectContacts _SelectContacts;

        public FinishPage()
        {
            this.InitializeComponent();
        }

        private void FinishPage_ValidatePage(object sender, CancelEventArgs e)
        {
            if (this._CheckBox_Again.Checked)
            {
                // Cancelling validation keeps the wizard from finishing, and MoveTo returns to
                // SelectContacts for another move.
                e.Cancel = true;
                this.Master.MoveTo(typeof(SelectContacts));
            }
        }

        private void FinishPage_ShowPage(object sender, ShowEventArgs e)
        {
            _SelectContacts = (SelectContacts)(this.GetPreviousPage(typeof(SelectContacts)));

            // The count comes from the selection on SelectContacts; three selected contacts give
            // the message followed by " 3".
            this.textBox1.Text = Resource.TotalNumberOfContactPersonsMoved + " " +_SelectContacts.ContactsOID.Count.ToString();
        }
    }
}
