/*
 * Dialog in which the user ticks the signature authors to use. The caller must call Init before
 * showing it, because the Load handler iterates the stored array. Load fills the checked list and,
 * when no author arrives preselected, ticks the current user's row. Closing with OK copies the
 * ticked items into DigitalSignsResult. If none are ticked, the dialog stays open and shows an
 * error icon, which ticking any item clears.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    public partial class SelectDigitSignsForm : Form
    {
        public SelectDigitSignsForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Set only when the dialog is closed with OK. After a refused close it holds an empty
        /// array.
        /// </summary>
        public UserSignatureEx[] DigitalSignsResult { get; private set; }

        public void Init(UserSignatureEx[] digitalSignsForSelection, DS.OID currentUserID)
        {
            if (DS.OIDExtensions.IsEmptyOrUnspecified(currentUserID))
                throw new ArgumentException("currentUserID", "currentUserID");

            this._DigitalSignsForSelection = digitalSignsForSelection ?? throw new ArgumentNullException("digitalSignsForSelection");
            this._CurrentUserID = currentUserID;
        }

        private UserSignatureEx[] _DigitalSignsForSelection;

        private DS.OID _CurrentUserID;


        private void SelectDigitSignsForm_Load(object sender, EventArgs e)
        {
            // Stays -1 when the current user is not in the list, so no default tick is applied. If
            // the user appears more than once, the last matching row wins.
            Int32 currentUserIndex = -1;

            bool existDigitalSignsWithSelected = false;
            foreach (UserSignatureEx signAuthor in this._DigitalSignsForSelection)
            {
                bool isCurrentUserJob = DS.OIDExtensions.IsEquals(signAuthor.UserID, this._CurrentUserID);
                bool isSelected = signAuthor.Selected;
                if (isSelected)
                {
                    existDigitalSignsWithSelected = true;
                }
                Int32 indexAdd = this._CheckedListBoxSigns.Items.Add(signAuthor, isSelected);
                if (isCurrentUserJob)
                {
                    currentUserIndex = indexAdd;
                }
            }
            // Example: three authors, none preselected, current user at index 1, so row 1 gets
            // ticked. If any author was preselected, the saved choice is kept unchanged.
            if (!existDigitalSignsWithSelected && currentUserIndex >= 0)
            {
                this._CheckedListBoxSigns.SetItemChecked(currentUserIndex, true);
            }
        }

        private void SelectDigitSignsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                return;
            }

            this._ErrorProvider.SetError(this._CheckedListBoxSigns, null);

            List<UserSignatureEx> selectedDigitalSignsList = new List<UserSignatureEx>();
            foreach (UserSignatureEx signAuthor in this._CheckedListBoxSigns.CheckedItems)
            {
                selectedDigitalSignsList.Add(signAuthor);
            }
            if (selectedDigitalSignsList.Count == 0)
            {
                e.Cancel = true;
                this._ErrorProvider.SetError(this._CheckedListBoxSigns, Resource.SelectDigitalSignAuthor);
            }
            this.DigitalSignsResult = selectedDigitalSignsList.ToArray();
        }

        private void _CheckedListBoxSigns_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            this._ErrorProvider.SetError(this._CheckedListBoxSigns, null);
        }
    }
}
