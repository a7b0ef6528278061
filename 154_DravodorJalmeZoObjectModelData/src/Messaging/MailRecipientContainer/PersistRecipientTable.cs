/*
 * Keeps a message's To, Cc and Bcc recipient lists and moves them between these arrays and the
 * recipient child objects stored under the message's recipients property. Load clears the lists,
 * reads each recipient's display name, type, address kind, address and linked entry OID, and sorts
 * the recipients by type into the three arrays. Each list setter raises Dirty. Save does nothing
 * unless Dirty is set; otherwise it deletes all existing recipient children and recreates one per
 * address, To first, then CC, then Bcc. A linked entry OID is written back only if the object it
 * names still exists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using MailMessageAdapting = Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using DS;


namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer
{
    public class PersistRecipientTable
    {
        /// <summary>
        /// Set by each list setter and cleared by Load (through _Clear) and by Save; XmlSerializer
        /// skips it because of XmlIgnore.
        /// </summary>
        [XmlIgnore]
        public Boolean Dirty { get; private set; }

        /// <summary>
        /// Starts as an empty array, not null, so callers can iterate without a null check.
        /// </summary>
        private AddressDescription[] _ToAddresses = new AddressDescription[0];
        public AddressDescription[] ToAddresses
        {
            get { return _ToAddresses; }
            set 
            {
                // Only assigning a whole array marks the table dirty; changing elements inside the
                // returned array does not set Dirty, so Save would skip those changes.
                _ToAddresses = value;
                Dirty = true; 
            }
        }

        private AddressDescription[] _CopyAddresses = new AddressDescription[0];
        public AddressDescription[] CopyAddresses
        {
            get { return _CopyAddresses; }
            set 
            {
                _CopyAddresses = value;
                Dirty = true; 
            }
        }

        private AddressDescription[] _BCopyAddresses = new AddressDescription[0];
        public AddressDescription[] BCopyAddresses
        {
            get { return _BCopyAddresses; }
            set 
            {
                _BCopyAddresses = value;
                Dirty = true; 
            }
        }

        public void Load(IObjectHolder objectHolder)
        {
            // Clearing first means a recipient type absent from the store ends up as an empty
            // array, and Dirty is reset because the lists now match the store.
            _Clear();
            IObjectPropertyHolder recipientsOIDList = objectHolder[Schema.Object.Attributes.PR_MESSAGE_RECIPIENTS.Tag];
            // The loop below reads these tags by index 0 to 4, so their order here must not
            // change.
            DS.TPropertyTag[] recipientData = new DS.TPropertyTag[]
                {
                    Schema.Address.PR_DISPLAY_NAME,
                    Schema.Recipient.PR_RECIPIENT_TYPE,
                    Schema.Address.PR_ADDR_TYPE,
                    Schema.Address.PR_EMAIL_ADDRESS,
                    Schema.Recipient.PR_RECIPIENT_ENTRYID_OID
                };
            using (IObjectContainer recipientsObjects = recipientsOIDList.OpenChildrenObjectsContainer())
            {
                ((IFetchedAttributes)recipientsObjects).ReSetFetchedAttributes(recipientData);
                List<AddressDescription> to = new List<AddressDescription>();
                List<AddressDescription> copy = new List<AddressDescription>();
                List<AddressDescription> bcopy = new List<AddressDescription>();

                foreach (IObjectHolder recipient in recipientsObjects.QueryObjects(0, false))
                {
                    // Built as AddressDescription2 so the entry OID can be kept; Save writes the
                    // link back only for this type.
                    AddressDescription2 wrapper = new AddressDescription2();
                    IObjectPropertyHolder propertyHolder = recipient[recipientData[0]];
                    if (propertyHolder.Exists)
                        wrapper.Name = propertyHolder.StringValue;

                    propertyHolder = recipient[recipientData[1]];
                    // A recipient with no type property is skipped entirely, even if it has a name
                    // or address.
                    if (propertyHolder.Exists)
                    {
                        MailMessageAdapting.RecipientType rType = (MailMessageAdapting.RecipientType)propertyHolder.IntValue;
                        propertyHolder = recipient[recipientData[2]];
                        if (propertyHolder.Exists)
                            wrapper.Type = propertyHolder.StringValue;

                        propertyHolder = recipient[recipientData[3]];
                        if (propertyHolder.Exists)
                            wrapper.Address = propertyHolder.StringValue;

                        propertyHolder = recipient[recipientData[4]];
                        if (propertyHolder.Exists)
                            wrapper.ObjectOID = propertyHolder.OID;

                        // Types other than To, CC and Bcc are read but dropped.
                        switch (rType)
                        {
                            case MailMessageAdapting.RecipientType.To:
                                to.Add(wrapper);
                                break;

                            case MailMessageAdapting.RecipientType.CC:
                                copy.Add(wrapper);
                                break;

                            case MailMessageAdapting.RecipientType.Bcc:
                                bcopy.Add(wrapper);
                                break;
                        }
                    }
                }

                // An empty list leaves the empty array set by _Clear in place.
                if (to.Count > 0)
                    _ToAddresses = to.ToArray();

                if (copy.Count > 0)
                    _CopyAddresses = copy.ToArray();

                if (bcopy.Count > 0)
                    _BCopyAddresses = bcopy.ToArray();
            }
        }

        private void _Clear()
        {
            _CopyAddresses = new AddressDescription[0];
            _BCopyAddresses = new AddressDescription[0];
            _ToAddresses = new AddressDescription[0];
            Dirty = false;
        }

        public void Save(IObjectHolder objectHolder)
        {
            if (!Dirty)
                return;

            // Dirty is cleared before writing, so if a later step throws, the table still reports
            // itself clean.
            Dirty = false;
            DS.TPropertyTag recipientOIDsTag = Schema.Object.Attributes.PR_MESSAGE_RECIPIENTS.Tag;
            IObjectPropertyHolder recipientsOIDList = objectHolder[recipientOIDsTag];
            // All existing recipient children are removed first, so Save replaces the stored list
            // rather than merging into it.
            if (recipientsOIDList.Exists)
                objectHolder.RemoveObjects(objectHolder.Category[Schema.Object.Attributes.PR_MESSAGE_RECIPIENTS.Tag], recipientsOIDList.OIDs);

            _ProcessDescriptions(objectHolder, MailMessageAdapting.RecipientType.To, ToAddresses);
            _ProcessDescriptions(objectHolder, MailMessageAdapting.RecipientType.CC, CopyAddresses);
            _ProcessDescriptions(objectHolder, MailMessageAdapting.RecipientType.Bcc, BCopyAddresses);
        }

        /// <summary>
        /// Creates one recipient child object per address, after first working out which linked
        /// entry OIDs still exist so that stale links are not written.
        /// </summary>
        private void _ProcessDescriptions(IObjectHolder objectHolder, MailMessageAdapting.RecipientType recipientType, IEnumerable<AddressDescription> addresses)
        {
            if (addresses == null)
                return;

            // Takes the first category returned for the recipient category OID.
            ICategoryDescriptionHolder recipientCategory = objectHolder.Session.CategoriesManager.GetCategories(Schema.Recipient.CategoryOID)[0];
            List<DS.OID> recipientOIDs = new List<DS.OID>();
            foreach (AddressDescription address in addresses)
            {
                // Only AddressDescription2 entries with a set OID are checked for existence; other
                // entries are still saved below, just without a link.
                AddressDescription2 wrapper = address as AddressDescription2;
                if (wrapper == null || wrapper.ObjectOID.IsEmptyOrUnspecified())
                    continue;

                recipientOIDs.Add(wrapper.ObjectOID);
            }

            // Used as a set of existing OIDs; the values are never read, and keys are compared
            // with the OID equality comparer.
            Dictionary<DS.OID, Object> existingRecipientsIndex = new Dictionary<DS.OID, Object>(Converters.OID.EqualityComparer.Instance);
            if (recipientOIDs != null && recipientOIDs.Count > 0)
            {
                // Relies on GetExistance returning one flag per OID in the same order as
                // recipientOIDs.
                Boolean[] existence = objectHolder.Session.ObjectDataManager.GetExistance(recipientOIDs.ToArray());
                for (Int32 i = 0; i < existence.Length; i++)
                {
                    if(existence[i])
                    {
                        // The same OID may appear in several addresses; it is recorded only once.
                        if (existingRecipientsIndex.ContainsKey(recipientOIDs[i]))
                            continue;

                        existingRecipientsIndex[recipientOIDs[i]] = null;
                    }
                }
            }

            foreach (AddressDescription address in addresses)
            {
                using (IObjectHolder object2Create = objectHolder.CreateObject(objectHolder.Category[Schema.Object.Attributes.PR_MESSAGE_RECIPIENTS.Tag],
                                                                               recipientCategory))
                {
                    object2Create[Schema.Recipient.PR_RECIPIENT_TYPE].IntValue = (Int32)recipientType;
                    // Falls back to the address when the name is null or empty, e.g. Name "" with
                    // Address "a@b" gives display name "a@b".
                    object2Create[Schema.Address.PR_DISPLAY_NAME].StringValue = String.IsNullOrEmpty(address.Name) ? address.Address : address.Name;
                    if (!String.IsNullOrEmpty(address.Type))
                        object2Create[Schema.Address.PR_ADDR_TYPE].StringValue = address.Type;

                    if (!String.IsNullOrEmpty(address.Address))
                        object2Create[Schema.Address.PR_EMAIL_ADDRESS].StringValue = address.Address;

                    AddressDescription2 wrapper = address as AddressDescription2;
                    // A link whose object no longer exists is dropped, and the recipient is saved
                    // as a plain address.
                    if (wrapper != null && existingRecipientsIndex.ContainsKey(wrapper.ObjectOID))
                        object2Create[Schema.Recipient.PR_RECIPIENT_ENTRYID_OID].OID = wrapper.ObjectOID;

                    // Each recipient is saved and disposed on its own, so a failure partway leaves
                    // the earlier recipients stored.
                    object2Create.SaveChanges();
                }
            }
        }
    }
}
