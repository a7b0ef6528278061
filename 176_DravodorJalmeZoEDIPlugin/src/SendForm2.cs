/*
 * Simpler signer dialog that lists authors in a checked list, with only the current user ticked at
 * first. Init must run before the form loads. Closing with OK collects the ticked authors' IDs
 * into SelectedSignatureAuthors. If none are ticked, it cancels the close and shows an error icon
 * until an item is ticked.
 */
namespace Dravodor.JalmeZo.EDI.Plugin
{
    using System;
    using System.Collections.Generic;

    using System.Windows.Forms;

    using Dravodor.JalmeZo.ExternalModules.EDI;


    public partial class SendForm2 : Form
    {
        public SendForm2()
        {
            this.InitializeComponent();
        }

        public DS.OID[] SelectedSignatureAuthors { get; private set; }

        public void Init(DS.OID currentUserID, UserSignature[] digitalSignsForSelection)
        {
            // Rejects an empty or unspecified user ID before anything is stored.
            if (DS.OIDExtensions.IsEmptyOrUnspecified(currentUserID))
                throw new ArgumentException("currentUserID", "currentUserID");

            this._DigitalSignsForSelection = digitalSignsForSelection ?? throw new ArgumentNullException("digitalSignsForSelection");
            this._CurrentUserID = currentUserID;
        }


        private void SendForm2_Load(object sender, EventArgs e)
        {
            foreach (UserSignature signAuthor in this._DigitalSignsForSelection)
            {
                bool isCurrentUserJob = DS.OIDExtensions.IsEquals(signAuthor.UserID, this._CurrentUserID);
                // Preselection ignores any earlier choice: each time the form loads, only rows
                // whose ID equals the current user are ticked.
                this._CheckedListBoxSigns.Items.Add(signAuthor, isCurrentUserJob);
            }
        }

        private void _SendForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            this._ErrorProvider.SetError(this._CheckedListBoxSigns, null);

            // After a refused close the property ends up as an empty array, not null. It stays
            // untouched when the dialog is cancelled.
            this.SelectedSignatureAuthors = null;

            List<DS.OID> selectedSignatureAuthors = new List<DS.OID>();
            foreach (UserSignature signAuthor in this._CheckedListBoxSigns.CheckedItems)
            {
                selectedSignatureAuthors.Add(signAuthor.UserID);
            }

            if (selectedSignatureAuthors.Count == 0)
            {
                e.Cancel = true;
                this._ErrorProvider.SetError(this._CheckedListBoxSigns, Resource.SelectDigitalSignAuthor);
            }

            this.SelectedSignatureAuthors = selectedSignatureAuthors.ToArray();
        }

        private void _CheckedListBoxSigns_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            this._ErrorProvider.SetError(this._CheckedListBoxSigns, null);
        }


        private UserSignature[] _DigitalSignsForSelection;

        private DS.OID _CurrentUserID;
    }
}
