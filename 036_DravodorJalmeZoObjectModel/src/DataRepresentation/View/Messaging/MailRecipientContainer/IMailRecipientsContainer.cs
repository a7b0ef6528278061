/*
 * Describes a mail recipients container built on IPersistObject. It holds To, From, Copy and blind
 * copy IRecipientListControl instances, tracks the selected one and looks controls up by
 * MailField. It also resolves recipients, shows the address book behind a cancelable
 * AddressBookShowing event, and offers a string-keyed auto-completion source.
 */
#region Using directives

using System.Windows.Forms;
using DS;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
    public delegate void AddressBookShowingCancelEventHandler(object sender, AddressBookShowingCancelEventArgs e);

    /// <summary>
    /// container for <see cref="IRecipientListControl"/>
    /// </summary>
    public interface IMailRecipientsContainer : IPersistObject
    {
        
        bool ReadOnly { get; set; }

        bool ResolveRecipients(bool ignoreNonResolvable);

        IRecipientListControl RecipientListControlTo { get; }
        IRecipientListControl RecipientListControlFrom { get; }
        IRecipientListControl RecipientListControlCopy { get; }
        IRecipientListControl RecipientListControlBlindCopy { get; }

        IRecipientListControl SelectedRecipientControl { get; set; }

        IRecipientListControl GetRecipientControl(MailField mailField);

        void ShowAddressBook();
        event AddressBookShowingCancelEventHandler AddressBookShowing;
        bool ShowAddresBookToAfterActivationForm { get; set; }

        /// <summary>
        /// The property is get-only, but Dictionary is mutable, so callers can add or remove
        /// entries in place.
        /// </summary>
        Dictionary<string, AddressDescription2> AutoCompletionSource { get; }
    }
}
