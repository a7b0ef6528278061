/*
 * Decides which email addresses of a contact to use. A contact with no address descriptions yields
 * none, a contact with one yields that one directly, and a contact with several gets a modal
 * chooser dialog centred on the parent window. The choice comes back through the out array, and
 * the bool is true only when at least one address was obtained.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Messaging;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2
{
    internal class ContactAddressResolver2
    {
        public ContactAddressResolver2()
        {
        }
        public bool ChooseAddress(IWin32Window parent, Contact contact, out AddressDescription2[] addrDescr)
        {
            if (contact == null)
            {
                throw new System.ArgumentNullException("contact");
            }
            // Cleared before any return, so every false result leaves addrDescr null.
            addrDescr = null;
            AddressDescription2[] descr = contact.GetAddressDescriptons();

            if (descr == null || descr.Length == 0)
            {
                return false;
            }
            // The contact's own array is handed back unchanged, and no dialog is shown.
            if (descr.Length == 1)
            {
                addrDescr = descr;
                return true;
            }

            using (var view = new EmailAddressesView(descr))
            {
                // The caption comes from a format resource filled with the contact's name.
                view.Text = String.Format(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.AddressBooksView.Resource.ChooseAddressFormCaption, contact.Name);
                view.StartPosition = FormStartPosition.CenterParent;
                // Any dialog result other than OK, such as closing the window, yields false.
                if (view.ShowDialog(parent) != DialogResult.OK)
                {
                    return false;
                }
                // Confirming the dialog with nothing selected also counts as failure.
                if (view.SelectedAddresses == null || view.SelectedAddresses.Length == 0)
                {
                    return false;
                }
                addrDescr = view.SelectedAddresses;
                return true;
            }
        }
    }
}
