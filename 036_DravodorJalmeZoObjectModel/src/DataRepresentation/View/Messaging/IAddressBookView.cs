/*
 * Extends IAddressesSelectForm into an address book view. It adds selection-mode, multi-selection
 * and distribution-list flags, a TableRestriction, the distribution actors panel and mail
 * recipients container, an AcceptClick event, and a SelectedOID beside the inherited
 * SelectedAddressBookOID.
 */
#region Using directives

using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging
{
    public interface IAddressBookView : IAddressesSelectForm
    {
        bool IsModeSelection { get; set; }
        bool OpenedFromDistributionList { get; set; }
        TableRestriction Restriction { get; set; }
        IRecipientListControl DistributionActorsPanel { get; }
        IMailRecipientsContainer MailRecipientsContainer { get; }
        event EventHandler AcceptClick;
        bool MultiSelection { get; set;}
        OID SelectedOID { get; set; }
    }

}
