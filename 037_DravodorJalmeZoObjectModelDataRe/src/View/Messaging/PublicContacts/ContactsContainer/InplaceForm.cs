/*
 * Adapts the contacts-container in-place form for public contacts. It registers under its own type
 * name. When the base class prepares the address selection dialog, it also shows the copy-contacts
 * checkbox and keeps _ImportContactsHelper.CopyContacts in line with its state. The checkbox and
 * close handlers are attached during setup and detached when that dialog closes, so a dialog
 * reaches this form only while it is open.
 */
using System;


using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.ContactsContainer
{
    public class InplaceForm : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.InplaceForm
    {
        #region Overrides

        /// <summary>
        /// Hides the base UniqueName with the full name of this derived type, so this form is
        /// identified apart from the form it extends.
        /// </summary>
        public new static string UniqueName
        {
            get
            {
                return typeof(InplaceForm).FullName;
            }
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Base setup runs first. The checkbox is then shown, and its changes feed the import
        /// helper for as long as the dialog stays open.
        /// </summary>
        protected override void SetupAddressesSelectForm(AddressesSelectForm addressesSelectForm)
        {
            base.SetupAddressesSelectForm(addressesSelectForm);
            addressesSelectForm.CopyContactsCheckBox.Visible = true;
            addressesSelectForm.CopyContactsCheckBox.CheckedChanged += new EventHandler(CopyContactsCheckBox_CheckedChanged);
            addressesSelectForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(addressesSelectForm_FormClosed);
            // The checkbox starts from the dialog's own state, so the flag is taken from it on
            // each setup to keep a previous choice from carrying over.
            if (_ImportContactsHelper != null)
            {
                _ImportContactsHelper.CopyContacts = addressesSelectForm.CopyContactsCheckBox.Checked;
            }
        }

        /// <summary>
        /// Copies each toggle of the checkbox into the helper. Nothing happens when the sender is
        /// not a CheckBox or no helper exists.
        /// </summary>
        private void CopyContactsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox checkBox = sender as System.Windows.Forms.CheckBox;
            if (checkBox != null && _ImportContactsHelper != null)
            {
                _ImportContactsHelper.CopyContacts = checkBox.Checked;
            }
        }

        /// <summary>
        /// Detaches both handlers added in setup, so the closed dialog no longer calls into this
        /// form. Delegate removal matches on method and target, so the newly created delegates
        /// still remove the ones added earlier.
        /// </summary>
        private void addressesSelectForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            AddressesSelectForm addressesSelectForm = sender as AddressesSelectForm;
            if (addressesSelectForm != null)
            {
                addressesSelectForm.CopyContactsCheckBox.CheckedChanged -= new EventHandler(CopyContactsCheckBox_CheckedChanged);
                addressesSelectForm.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(addressesSelectForm_FormClosed);
            }
        }

        #endregion
    }
}
