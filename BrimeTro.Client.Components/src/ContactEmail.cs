// BrimeTro.Client.Components (no part holds it): written from the BrimeTro plug-ins (223 SelectCorrespondentForm, CreateXMLForm,
// XMLCreator, DocumentFormOutgoing; 224 SelectKorrespondentsForm, ListViewContactsItemComparer, DocumentForm, MailingPhantomForm).
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace BrimeTro.Client.Components
{
    /// <summary>
    /// One contact person of a correspondent: its name, e-mail address and OBTELIX mailbox, and the host ID of the
    /// correspondent it belongs to.
    /// </summary>
    public class ContactEmail
    {
        public ContactEmail(OID id, string name, string address, string addressType, string idMailbox, string idHost)
        {
            ID = id;
            Name = name ?? string.Empty;
            Address = address ?? string.Empty;
            AddressType = string.IsNullOrEmpty(addressType) ? "SMTP" : addressType;
            IdMailbox = idMailbox ?? string.Empty;
            IdHost = idHost ?? string.Empty;
        }

        /// <summary>The contact person object.</summary>
        public OID ID { get; private set; }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public string AddressType { get; private set; }

        /// <summary>The OBTELIX mailbox (department) ID of the contact.</summary>
        public string IdMailbox { get; private set; }

        /// <summary>The OBTELIX host (organization) ID of the correspondent.</summary>
        public string IdHost { get; private set; }

        /// <summary>The address shown in lists: the e-mail address, or the mailbox ID where the contact has none.</summary>
        public string ShortAddressName
        {
            get { return Address.Length != 0 ? Address : IdMailbox; }
        }

        /// <summary>The recipient of a mail to this contact, bound to the contact person object.</summary>
        public AddressDescription2 GetAddressDescription()
        {
            return new AddressDescription2(Address, AddressType, Name, ID);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
