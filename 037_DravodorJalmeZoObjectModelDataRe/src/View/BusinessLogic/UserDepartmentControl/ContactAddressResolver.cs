/*
 * Decides whether an object is a mail contact and, if so, which of its e-mail addresses to use.
 * ChooseAddress opens the object through the session to check its category. It then gathers the
 * non-null addresses from the four address slots loaded by MailAddressesHelper. A single address
 * is taken directly; otherwise the user picks through a modal EmailAddressesView. Results go back
 * through out parameters, and abortAdd tells the caller to stop adding the contact.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Collections.Generic;
using DS;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    /// <summary>
    /// Pairs a contact identifier with its address descriptions; both can be replaced after
    /// construction.
    /// </summary>
    internal class ContactAddressHolder
    {
        public ContactAddressHolder(OID contactID, AddressDescription2[] addresses)
        {
            ContactID = contactID;
            Addresses = addresses;
        }
        public AddressDescription2[] Addresses { get; set; }
        public OID ContactID { get; set; }
    }

    public class ContactAddressResolver
    {
        
        private IJalmeZoSession _Session;
        public ContactAddressResolver(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Returns true only when the object is a contact. addrDescr stays null unless exactly one
        /// address exists or the user picks some. abortAdd is true when there are no addresses, the
        /// dialog is not confirmed or nothing is selected.
        /// </summary>
        public bool ChooseAddress(IWin32Window parent, DS.OID contactID, out AddressDescription2[] addrDescr, out bool abortAdd)
        {
            bool resultFlag = false;
            abortAdd = false;
            addrDescr = null;
            if (this.IsContact(contactID))
            {
                resultFlag = true;
                MailAddressesHelper mailAddressesHelper = new MailAddressesHelper(this._Session.Session);
                // Loads data for this one contact only, so index 0 of DisplayName below refers to
                // it.
                mailAddressesHelper.Load(new OID[] { contactID });
                List<AddressDescription2> addressesArray = new List<AddressDescription2>(); 
                string displayName = mailAddressesHelper.DisplayName[0];
                // Joins the four address slots in order from 0 to 3, skipping null slots and null
                // entries.
                _AddAddressDescriptions(mailAddressesHelper.Address0, addressesArray);
                _AddAddressDescriptions(mailAddressesHelper.Address1, addressesArray);
                _AddAddressDescriptions(mailAddressesHelper.Address2, addressesArray);
                _AddAddressDescriptions(mailAddressesHelper.Address3, addressesArray);
                
                AddressDescription2[] addresses = addressesArray.ToArray();
                if (addresses != null && addresses.Length > 0)
                {
                    // A single address needs no choice, so no dialog is shown.
                    if (addresses.Length == 1)
                    {
                        addrDescr = addresses;
                    }
                    else
                    {
                        using (EmailAddressesView chooseAddressForm = new EmailAddressesView(addresses))
                        {
                            // The caption is a format string filled in with the contact's display
                            // name.
                            chooseAddressForm.Text = string.Format(Messaging.AddressBooksView.Resource.ChooseAddressFormCaption, displayName);
                            chooseAddressForm.StartPosition = FormStartPosition.CenterParent;
                            if (chooseAddressForm.ShowDialog(parent) == DialogResult.OK)
                            {
                                // Confirming the dialog with nothing selected counts as an abort;
                                // the method still returns true, with addrDescr left null.
                                if (chooseAddressForm.SelectedAddresses == null || chooseAddressForm.SelectedAddresses.Length == 0)
                                {
                                    abortAdd = true;
                                    return resultFlag;
                                }
                                addrDescr = chooseAddressForm.SelectedAddresses;
                            }
                            else
                                abortAdd = true;
                        }
                    }
                }
                else
                {
                    // A contact with no addresses at all gets an informational message, and the
                    // add is aborted.
                    MessageBox.Show(parent, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Resource.NoEmailAddresses, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Resource.CAPTION_FOR_MESSAGES, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    abortAdd = true;
                }
            }
            return resultFlag;
        }

        /// <summary>
        /// Appends the non-null elements of addresses to destlist, keeping their order; a null
        /// array adds nothing.
        /// </summary>
        private void _AddAddressDescriptions(AddressDescription2 [] addresses, List<AddressDescription2> destlist)
        {
            if (addresses != null)
            {
                for (int i = 0; i < addresses.Length; i++)
                {
                    AddressDescription2 addressDescription = addresses[i];
                    if (addressDescription != (AddressDescription2)null)
                        destlist.Add(addressDescription);
                }
            }
        }

        /// <summary>
        /// True when the object's category is Recipient or derives from it; an object with no
        /// category gives false. The holder is disposed once the check is done.
        /// </summary>
        public bool IsRecipient(OID recipientID)
        {
            bool resultState = false;
            using (IObjectHolder oh = _Session.OpenObject(recipientID))
            {
                if (oh.Category != null)
                {
                    resultState = oh.Category.IsOrInheritedFrom(Recipient.CategoryOID) ;
                }
            }
            return resultState;
        }
        /// <summary>
        /// Same check as IsRecipient but against MailUser, which is the category ChooseAddress
        /// treats as a contact.
        /// </summary>
        public bool IsContact(OID contactID)
        {
            bool resultState = false;
            using (IObjectHolder oh = _Session.OpenObject(contactID))
            {
                if (oh.Category != null)
                {
                    resultState = oh.Category.IsOrInheritedFrom(MailUser.CategoryOID);
                }
            }
            return resultState;
        }


    }
}
