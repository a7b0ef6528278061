/*
 * Builds and copies recipient objects for a message held in an IObjectHolder. Each instance is
 * bound to one message, and each static wrapper creates a short-lived instance for the message it
 * is given and calls the matching instance method. CreateRecipient does the work of creating a
 * recipient: it finds the recipient category, creates a child object, fills its address, names,
 * type and object type, then saves it. For replies the source's sender becomes a To recipient of
 * the destination; reply-to-all also re-adds the source's To and CC recipients, except those
 * matching the from-reply address. Address arrays can be expanded through distribution lists and
 * then deduplicated by address, ignoring case.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.DistributionLists;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.Messaging.Plugin.Recipient
{
    using Recipient = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Recipient;

    public class RecipientHelper
    {
        /// <summary>
        /// Message this helper reads the sender and recipients from, and under which the instance
        /// CreateRecipient creates recipients; it is set once in the constructor.
        /// </summary>
        readonly IObjectHolder _MessageHolder;

        public RecipientHelper(IObjectHolder messageHolder)
        {
            _MessageHolder = messageHolder;
        }

        /// <summary>
        /// Binds a temporary helper to messageHolder, so the new recipient is created under that
        /// message.
        /// </summary>
        public static IObjectHolder CreateRecipient(IObjectHolder messageHolder, RecipientType recipientType, AddressDescription addressDescription)
        {
            RecipientHelper helper = new RecipientHelper(messageHolder);
            return helper.CreateRecipient(recipientType, addressDescription);
        }

        /// <summary>
        /// Binds a helper to the source message and adds that message's sender to destinationObject
        /// as a To recipient.
        /// </summary>
        public static void CopyToRecipient(IObjectHolder sourceObject, IObjectHolder destinationObject)
        {
            RecipientHelper helper = new RecipientHelper(sourceObject);
            helper.CopyToRecipient(destinationObject);
        }

        public void CopyToRecipient(IObjectHolder destinationObject)
        {
            // A null destination is silently ignored.
            if (destinationObject == null) return;
            // The sender address is read from the bound message, not from the destination.
            AddressDescription2 senderAddress = SenderAddressDescriptionHelper.GetAddressDescriptionInformationSimple(_MessageHolder);
            // If no sender address can be read, nothing is added.
            if (senderAddress == null) return;
            // The static overload is called so that the recipient is created under
            // destinationObject rather than under the bound source message.
            CreateRecipient(destinationObject, RecipientType.To, senderAddress);
        }

        /// <summary>
        /// Creates one recipient under the bound message and returns it already saved. A null
        /// addressDescription throws; a null or whitespace-only Name is replaced by the Address,
        /// which changes the caller's object. Example: Name "  " with Address "a@b" gives the
        /// display name "a@b".
        /// </summary>
        public IObjectHolder CreateRecipient(RecipientType recipientType, AddressDescription addressDescription)
        {
            if (addressDescription == null) throw new ArgumentNullException("addressDescription");
            if (addressDescription.Name == null || string.IsNullOrEmpty(addressDescription.Name.Trim()))
                addressDescription.Name = addressDescription.Address;
            //get container   
            IAttributeDescriptionHolder recipientContainerHolder = _MessageHolder.Category[Message.PR_MESSAGE_RECIPIENTS];
            // The category comes from the recipients attribute when the message's category defines
            // it; otherwise the first category returned for Recipient.CategoryOID is used.
            ICategoryDescriptionHolder recipientCategory = recipientContainerHolder == null ? null : recipientContainerHolder.ContainedCategory;

            if (recipientCategory == null)
                recipientCategory = _MessageHolder.Session.CategoriesManager.GetCategories(Recipient.CategoryOID)[0];


            ICategoryDescriptionHolder categoryHolder = recipientCategory;
            // Stops before object creation when neither lookup produced a category.
            if (categoryHolder == null)
                throw new ArgumentException("Can't find recipient category");
            //create recipient object
            IObjectHolder destObj = _MessageHolder.CreateObject(recipientContainerHolder, categoryHolder);
            //attributes of recipient will be filled from address description
            _FillRecipientHolder(destObj, recipientType, addressDescription);
            //do not change order.
            destObj.SaveChanges();
            return destObj;
        }

        /// <summary>
        /// Writes an address description into a new recipient: the name goes to both display-name
        /// attributes and the address to the email attribute. The address type is written only when
        /// it is non-null, so a null type leaves that attribute unset.
        /// </summary>
        void _FillRecipientHolder(IObjectHolder recipientHolder, RecipientType recipientType, AddressDescription addressDescription)
        {
            recipientHolder[Address.PR_DISPLAY_NAME].StringValue = addressDescription.Name;
            recipientHolder[Recipient.PR_RECIPIENT_DISPLAY_NAME].StringValue = addressDescription.Name;
            recipientHolder[Address.PR_EMAIL_ADDRESS].StringValue = addressDescription.Address;

            if (addressDescription.Type != null)
                recipientHolder[Address.PR_ADDR_TYPE].StringValue = addressDescription.Type;

            AddressDescription2 descr = addressDescription as AddressDescription2;
            // The entry OID is stored only when it is set and the object it refers to exists in
            // the session, so an OID for a missing object is not written.
            if (descr != null && !descr.ObjectOID.IsEmptyOrUnspecified() && _MessageHolder.Session.ObjectDataManager.GetExistance(descr.ObjectOID))
                recipientHolder[Recipient.PR_RECIPIENT_ENTRYID_OID].OID = descr.ObjectOID;

            // Every recipient is marked as a mail user, and the recipient type is stored as its
            // integer enum value.
            recipientHolder[Attachment.PR_OBJECT_TYPE].IntValue = (int)ApplicationServer.Messaging.ObjectType.MailUser;
            recipientHolder[Recipient.PR_RECIPIENT_TYPE].IntValue = (int)recipientType;
        }

        /// <summary>
        /// Binds a helper to messageHolder, so the copy of recipientHolder is created under that
        /// message.
        /// </summary>
        public static void AddRecipientToMessage(IObjectHolder messageHolder, IObjectHolder recipientHolder)
        {
            RecipientHelper helper = new RecipientHelper(messageHolder);
            helper.AddRecipient(recipientHolder);
        }

        /// <summary>
        /// Copies an existing recipient into the bound message by reading it back into an address
        /// description and passing that to CreateRecipient.
        /// </summary>
        public void AddRecipient(IObjectHolder recipientHolder)
        {
            RecipientType recipientType;
            AddressDescription2 addressDescription = _GetAddressDescriptionFromRecipientHolder(recipientHolder, out recipientType);
            // Skips recipients whose address type or address is empty, and any whose type is
            // neither To nor CC. A recipient with no type attribute reads as -1, so it is always
            // skipped.
            if (addressDescription == null || string.IsNullOrEmpty(addressDescription.Type) ||
                string.IsNullOrEmpty(addressDescription.Address) || recipientType != RecipientType.CC && recipientType != RecipientType.To)
                return;
            // An empty name falls back to the address; CreateRecipient would also replace a
            // whitespace-only name.
            if (string.IsNullOrEmpty(addressDescription.Name))
                addressDescription.Name = addressDescription.Address;
            CreateRecipient(recipientType, addressDescription);
        }

        /// <summary>
        /// Reads each attribute only if it exists, so absent ones keep their defaults. The display
        /// name prefers PR_DISPLAY_NAME and falls back to PR_RECIPIENT_DISPLAY_NAME. The result is
        /// never null.
        /// </summary>
        AddressDescription2 _GetAddressDescriptionFromRecipientHolder(IObjectHolder recipientHolder, out RecipientType recipientType)
        {
            AddressDescription2 res = new AddressDescription2();
            // -1 stands for no type and fails the To/CC check in AddRecipient.
            recipientType = (RecipientType)(-1);
            if (recipientHolder[Address.PR_EMAIL_ADDRESS].Exists)
                res.Address = recipientHolder[Address.PR_EMAIL_ADDRESS].StringValue;
            if (recipientHolder[Address.PR_ADDR_TYPE].Exists)
                res.Type = recipientHolder[Address.PR_ADDR_TYPE].StringValue;
            if (recipientHolder[Address.PR_DISPLAY_NAME].Exists)
                res.Name = recipientHolder[Address.PR_DISPLAY_NAME].StringValue;
            else if (recipientHolder[Recipient.PR_RECIPIENT_DISPLAY_NAME].Exists)
                res.Name = recipientHolder[Recipient.PR_RECIPIENT_DISPLAY_NAME].StringValue;
            if (recipientHolder[Recipient.PR_RECIPIENT_ENTRYID_OID].Exists)
                res.ObjectOID = recipientHolder[Recipient.PR_RECIPIENT_ENTRYID_OID].OID;
            if (recipientHolder[Recipient.PR_RECIPIENT_TYPE].Exists)
                recipientType = (RecipientType)recipientHolder[Recipient.PR_RECIPIENT_TYPE].IntValue;
            return res;
        }

        /// <summary>
        /// Binds a helper to the message being answered and fills the recipients of
        /// destinationObject for the given reply type.
        /// </summary>
        public static void CopyRecipientForReply(IObjectHolder sourceMessage,
            IObjectHolder destinationObject, ReplyType replyType)
        {
            RecipientHelper helper = new RecipientHelper(sourceMessage);
            helper.CopyRecipientForReply(destinationObject, replyType);
        }

        public void CopyRecipientForReply(IObjectHolder destinationObject, ReplyType replyType)
        {
            // Reply adds only the sender, and ReplyToAll adds the sender plus the source's
            // recipients. Forward and None match no case and leave the destination unchanged.
            switch (replyType)
            {
                case ReplyType.Reply:
                    _CopyToRecipientOnly(destinationObject);
                    break;
                case ReplyType.ReplyToAll:
                    _CopyAllRecipient(destinationObject);
                    break;
            }
        }


        /// <summary>
        /// Adds the sender first, then each recipient of the source message through
        /// AddRecipientToMessage, so every copy goes into destinationObject and is subject to its
        /// To/CC filter.
        /// </summary>
        void _CopyAllRecipient(IObjectHolder destinationObject)
        {
            CopyToRecipient(destinationObject);
            // When this is null, no source recipient is excluded.
            AddressDescription2 fromReplyInfo = BaseMailMessageHelper.GetFromReplyInfo(_MessageHolder);
            IObjectPropertyHolder recipientContainerHolder = _MessageHolder[Message.PR_MESSAGE_RECIPIENTS];
            if (recipientContainerHolder != null)
                using (IObjectContainer cont = recipientContainerHolder.OpenChildrenObjectsContainer())
                {
                    // Fetches exactly the attributes that the exclusion check and
                    // _GetAddressDescriptionFromRecipientHolder read.
                    cont.ReSetFetchedAttributes(Address.PR_EMAIL_ADDRESS,
                        Address.PR_ADDR_TYPE, Address.PR_DISPLAY_NAME,
                        Recipient.PR_RECIPIENT_DISPLAY_NAME, Recipient.PR_RECIPIENT_ENTRYID_OID,
                        Recipient.PR_RECIPIENT_TYPE);
                    foreach (IObjectHolder recipientHolder in cont.QueryObjects(0, false))
                    {
                        //check for from reply info existence
                        if (fromReplyInfo != null &&
                            recipientHolder[Address.PR_EMAIL_ADDRESS].Exists &&
                            recipientHolder[Address.PR_ADDR_TYPE].Exists &&
                            string.Compare(fromReplyInfo.Address,
                                recipientHolder[Address.PR_EMAIL_ADDRESS].StringValue, true) == 0 &&
                            string.Compare(fromReplyInfo.Type,
                                recipientHolder[Address.PR_ADDR_TYPE].StringValue, true) == 0)
                            continue;
                        AddRecipientToMessage(destinationObject, recipientHolder);
                    }
                }
        }

        /// <summary>
        /// Adds the sender as a To recipient, then passes PR_RECEIVED_BY_NAME and
        /// PR_SENT_REPRESENTING_NAME as the two tag lists to BaseMailMessageHelper.CopyProperties,
        /// from the source message to the destination.
        /// </summary>
        void _CopyToRecipientOnly(IObjectHolder destinationObject)
        {
            CopyToRecipient(destinationObject);
            TPropertyTag[] receivedNameTags = new[] { Message.PR_RECEIVED_BY_NAME };
            TPropertyTag[] sentRepresentingNameTags = new[] { Message.PR_SENT_REPRESENTING_NAME };
            BaseMailMessageHelper.CopyProperties(_MessageHolder, destinationObject, receivedNameTags, sentRepresentingNameTags);
        }

        /// <summary>
        /// Null or empty input returns an empty array. Otherwise the addresses are expanded through
        /// distribution lists using the session's Session, and the expanded list is deduplicated by
        /// address.
        /// </summary>
        public static AddressDescription2[] ExpandDistributionGroupsAndUnionRecpipent(IJalmeZoSession jalmeZoSession, AddressDescription2[] address)
        {
            if (address == null || address.Length == 0)
                return new AddressDescription2[] { };
            _UninonRecipientAddress(address);
            AddressDescription2[] res = DistributionListHelper.Expand(jalmeZoSession.Session, address); //expand to All Recip
            return _UninonRecipientAddress(res);
        }

        /// <summary>
        /// Keys a case-insensitive dictionary by Address, so a later entry with the same address
        /// replaces an earlier one. For example, "A@x" followed by "a@X" leaves only the second
        /// entry. An entry with a null Address makes the dictionary indexer throw
        /// ArgumentNullException.
        /// </summary>
        static AddressDescription2[] _UninonRecipientAddress(AddressDescription2[] address)
        {
            if (address == null || address.Length == 0)
                return new AddressDescription2[] { };
            var addressDict = new System.Collections.Generic.Dictionary<string /*Address*/, AddressDescription2>(StringComparer.OrdinalIgnoreCase);
            foreach (AddressDescription2 addr in address)
                addressDict[addr.Address] = addr;
            return addressDict.GetValueArray();
        }



    }
}
