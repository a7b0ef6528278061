/*
 * Moves address data between a message object and a partial form model. The Collect methods read
 * the sender and recipients from the message and write them into the address partial, with each
 * recipient list stored both as an array and as a JSON fragment without brackets. SaveAddresses
 * works the other way. It reads the edited from-address fields and writes them to the message's
 * sent-representing properties, commits them, then turns the edited recipient fragments into
 * address lists and removes duplicates. It then saves those lists as the message's recipient table
 * and reloads the result into the partial. PersistRecipientTable keeps the table last loaded or
 * saved.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.DistributionLists;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.MailControls.Models;
using JalmeZo.Web.Models;


namespace JalmeZo.Web.MailControls.Helpers
{
	public class MessageHelper
	{
		/// <summary>
		/// Message object whose sender properties are rewritten and whose recipients are loaded and
		/// saved.
		/// </summary>
		private IObjectHolder _ObjectHolder;
		/// <summary>
		/// Edited values are read under AddressEditorsPartialActionInfo.FormUniqueName, while
		/// loaded or saved values are written under
		/// AddressesPartialContainerObjectController.AddressPartialUniqueName.
		/// </summary>
		private PartialFormModel _PartialFormModel;

        public MessageHelper(IObjectHolder objectHolder, PartialFormModel partialFormModel)
		{
			_ObjectHolder = objectHolder;
			_PartialFormModel = partialFormModel;
		}

        public void CollectFromAddressesFromMessage()
		{
            CollectFromAddressesFromMessage(_ObjectHolder);
		}

        public void CollectFromAddressesFromMessage(IObjectHolder messageHolder)
        {
            Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.SenderAddressDescriptionHelper senderAddressDescriptionHelper =
                new Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.SenderAddressDescriptionHelper(messageHolder);
            // Loading has to happen before Sender and SentRepresenting are read into the partial.
            senderAddressDescriptionHelper.LoadAddressDescriptionInformation();
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "Sender", senderAddressDescriptionHelper.Sender);
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "SentRepresenting", senderAddressDescriptionHelper.SentRepresenting);
        }

        public void CollectRecipientsFromMessage()
        {
            CollectRecipientsFromMessage(_ObjectHolder);
        }

        /// <summary>
        /// Loads the recipient table from the given holder, keeps it in PersistRecipientTable and
        /// publishes its three lists to the partial.
        /// </summary>
        public void CollectRecipientsFromMessage(IObjectHolder messageHolder)
        {
            Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable persistRecipientTable =
                new Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable();
            persistRecipientTable.Load(messageHolder);
            this.PersistRecipientTable = persistRecipientTable;
            _ReloadAddress(persistRecipientTable);
        }

        /// <summary>
        /// With no message object this does nothing; the parameterless Collect methods make no such
        /// check.
        /// </summary>
        public void CollectAllAddressesFromMessage()
        {
            if (_ObjectHolder == null)
            {
                return;
            }
            CollectFromAddressesFromMessage(_ObjectHolder);
            CollectRecipientsFromMessage(_ObjectHolder);
        }

        /// <summary>
        /// Each list is written twice: as the array and as the bracketless JSON text that the
        /// editor later sends back.
        /// </summary>
        private void _ReloadAddress(Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable persistRecipientTable)
        {
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "ToAddresses", persistRecipientTable.ToAddresses);
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "ToAddressesSerialized", _SerializeAddressDescription(persistRecipientTable.ToAddresses));
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "CcAddresses", persistRecipientTable.CopyAddresses);
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "CcAddressesSerialized", _SerializeAddressDescription(persistRecipientTable.CopyAddresses));
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "BcAddresses", persistRecipientTable.BCopyAddresses);
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "BcAddressesSerialized", _SerializeAddressDescription(persistRecipientTable.BCopyAddresses));
        }

         /// <summary>
         /// Returns an empty string for null or empty input.
         /// </summary>
         protected string _SerializeAddressDescription(AddressDescription[] addressDescriptions)
        {
            if(addressDescriptions == null || addressDescriptions.Length == 0)
            {
                return string.Empty;
            }
            var serializer = new JavaScriptSerializer();
            // Outer brackets are stripped and each escaped quote \" becomes \\", so a name a"b
            // serialises as "a\\"b". _DeserializeAddressDescription reverses both steps.
            return serializer.Serialize(addressDescriptions).TrimStart('[').TrimEnd(']').Replace("\\\"", "\\\\\"");
        }

        public bool IsSubmittedAndSended()
        {
            return BaseMailMessageHelper.DetectWasSubmittedAndSended(_ObjectHolder);
        }

        /// <summary>
        /// Whitespace-only input, and text that fails to parse, both yield an empty array instead
        /// of an exception.
        /// </summary>
        protected AddressDescription2[] _DeserializeAddressDescription(string addressDescriptionHolder)
        {
            if(string.IsNullOrWhiteSpace(addressDescriptionHolder))
            {
                return new AddressDescription2[0];
            }
            // Brackets are restored and \\" is turned back into \", reversing
            // _SerializeAddressDescription.
            addressDescriptionHolder = "[" + addressDescriptionHolder + "]";
            addressDescriptionHolder = addressDescriptionHolder.Replace("\\\\\"", "\\\"");
            var serializer = new JavaScriptSerializer();
            try
            {
                return serializer.Deserialize<AddressDescription2[]>(addressDescriptionHolder);
            }
            catch
            {
                return new AddressDescription2[0];
            }
        }

        /// <summary>
        /// Set by CollectRecipientsFromMessage and by _SaveToRecipientsContainer, so after
        /// SaveAddresses it holds the table that was just saved.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable PersistRecipientTable
        {
            get;
            private set;
        }

        /// <summary>
        /// The order matters. Sender properties are deleted and rewritten, any SendAccountUidTag
        /// value is set or removed, and the old PR_MESSAGE_RECIPIENTS value is deleted. These
        /// changes are committed by SaveChanges before the recipient lists are parsed,
        /// de-duplicated, saved through the recipient table and reloaded into the partial.
        /// </summary>
        public void SaveAddresses()
		{
            AddressDescription[] toAddresses = new AddressDescription[0];
            AddressDescription[] ccAddresses = new AddressDescription[0];
            AddressDescription[] bccAddresses = new AddressDescription[0];

			AddressDescription3 fromAddressDescription = new AddressDescription3();
            string senderInformation = _PartialFormModel.GetPartialPropertyStringValue(AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Name");
            // Each sent-representing property is deleted before it is assigned, so the saved value
            // is just the one from the form.
            _ObjectHolder[Message.PR_SENT_REPRESENTING_NAME].DeleteValue();
            _ObjectHolder[Message.PR_SENT_REPRESENTING_NAME].StringValue = senderInformation;
            fromAddressDescription.Name = senderInformation;

            senderInformation = _PartialFormModel.GetPartialPropertyStringValue(AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Type");
            _ObjectHolder[Message.PR_SENT_REPRESENTING_ADDRTYPE].DeleteValue();
            _ObjectHolder[Message.PR_SENT_REPRESENTING_ADDRTYPE].StringValue = senderInformation;
            fromAddressDescription.Type = senderInformation;

            senderInformation = _PartialFormModel.GetPartialPropertyStringValue(AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Address");
            _ObjectHolder[Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS].DeleteValue();
			_ObjectHolder[Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS].StringValue = senderInformation;
            fromAddressDescription.Address = senderInformation;

            // The address OID is stored only when it parses to an OID that is not empty or
            // unspecified. Otherwise PR_SENT_REPRESENTING_OID stays deleted.
            senderInformation = _PartialFormModel.GetPartialPropertyStringValue(AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.AddressOIDText");
            _ObjectHolder[Message.PR_SENT_REPRESENTING_OID].DeleteValue();
            string senderString = senderInformation;
            bool isAccountUidTag = false;
            IObjectPropertyHolder accountUidTagPropertyHolder = _ObjectHolder[OutboundMessage.SendAccountUidTag];
            if (!string.IsNullOrWhiteSpace(senderString))
            {
                OID senderOID = senderString.ToOID();
                if(!senderOID.IsEmptyOrUnspecified())
                {
                    _ObjectHolder[Message.PR_SENT_REPRESENTING_OID].OID = senderOID;
                    fromAddressDescription.ObjectOID = senderOID;
                    // The account tag gets the sender OID only for types other than "JALMEZO",
                    // compared case-sensitively, and only when the message has that property
                    // holder.
                    if(fromAddressDescription.Type != "JALMEZO")
                    {
                        if(accountUidTagPropertyHolder != null)
                        {
                            accountUidTagPropertyHolder.OID = senderOID;
                            isAccountUidTag = true;
                        }
                    }
                }
            }
            // When the tag was not set in this call, any value held from before is removed.
            if(!isAccountUidTag && accountUidTagPropertyHolder != null)
            {
                accountUidTagPropertyHolder.DeleteValue();
            }
            // The user OID is recorded only on the in-memory description, not on the message.
            senderInformation = _PartialFormModel.GetPartialPropertyStringValue(AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.UserOIDText");
            senderString = senderInformation;
            if (!string.IsNullOrWhiteSpace(senderString))
            {
                OID senderOID = senderString.ToOID();
                if (!senderOID.IsEmptyOrUnspecified())
                {
                    fromAddressDescription.UserOID = senderOID;
                }
            }

            // The previous recipients value is deleted only if it exists.
            TPropertyTag messageRecipientsProperty = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_MESSAGE_RECIPIENTS.Tag;
            IObjectPropertyHolder recipientsOldHolder = _ObjectHolder[messageRecipientsProperty];
            if(recipientsOldHolder.Exists)
            {
                recipientsOldHolder.DeleteValue();
            }

			_ObjectHolder.SaveChanges();

            // Each list is parsed from the edited text, passed through
            // DistributionListHelper.Expand and then de-duplicated, in that order.
            toAddresses = _CompareAddresses(_SetAddressDescription("ToAddresses", "ToAddressesSerialized"));
            ccAddresses = _CompareAddresses(_SetAddressDescription("CopyAddresses", "CcAddressesSerialized"));
            bccAddresses = _CompareAddresses(_SetAddressDescription("BCopyAddresses", "BcAddressesSerialized"));
            // The assembled sender description is published so the view can show what was saved.
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "FromAddressRepresenting_Saved", fromAddressDescription);

            _ReloadAddress(_SaveToRecipientsContainer(_ObjectHolder, toAddresses, ccAddresses, bccAddresses));
		}

        /// <summary>
        /// Null becomes an empty array. Zero or one element is returned as the same array.
        /// </summary>
        private AddressDescription[] _CompareAddresses(AddressDescription[] addresses)
        {
            if(addresses == null)
            {
                return new AddressDescription[0];
            }
            int length = addresses.Length;
            if(length == 0 || length == 1)
            {
                return addresses;
            }

            List<AddressDescription> items = new List<AddressDescription>();
            items.Add(addresses[0]);
            for(int i = 1; i < length; i++)
            {
                bool isDuplicate = false;
                for (int j = 0; j < items.Count; j++)
                {
                    // Address and type are compared ordinal and case-insensitively, and the first
                    // occurrence wins with order kept. For example [a@x SMTP, A@X smtp, b@x SMTP]
                    // gives [a@x SMTP, b@x SMTP].
                    if((string.Compare(addresses[i].Address, items[j].Address, System.StringComparison.OrdinalIgnoreCase) == 0) &&
                        (string.Compare(addresses[i].Type, items[j].Type, System.StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        isDuplicate = true;
                        break;
                    }
                }
                if(!isDuplicate)
                {
                    items.Add(addresses[i]);
                }
            }
            return items.ToArray();
        }

        private Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable _SaveToRecipientsContainer(IObjectHolder messageHolder,
            AddressDescription[] toAddresses, AddressDescription[] ccAddresses, AddressDescription[] bccAddresses)
        {
            Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable persistRecipientTable =
                new Dravodor.JalmeZo.ObjectModel.Data.Messaging.MailRecipientContainer.PersistRecipientTable()
                {
                    ToAddresses = toAddresses,
                    CopyAddresses = ccAddresses,
                    BCopyAddresses = bccAddresses
                };
            // Writes the three lists to the message, then records the table so the caller can
            // reload the partial from it.
            persistRecipientTable.Save(messageHolder);
            this.PersistRecipientTable = persistRecipientTable;
            return persistRecipientTable;
        }

        private AddressDescription[] _SetAddressDescription(string key, string keySerialized)
        {
            string senderAddressDescription = _PartialFormModel.GetPartialPropertyStringValue(AddressEditorsPartialActionInfo.FormUniqueName, key);
            // The raw edited text is copied into the partial first. In SaveAddresses,
            // _ReloadAddress later overwrites it with the serialised saved list.
            _PartialFormModel.SetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, keySerialized, senderAddressDescription);

            AddressDescription[] addressDescriptions = _ExpandDistributionList(_PartialFormModel.JalmeZoSession, senderAddressDescription);
            return addressDescriptions;
        }

        /// <summary>
        /// Parses the bracketless JSON text, where bad input yields an empty array, and hands the
        /// result to DistributionListHelper.Expand with the session.
        /// </summary>
        public AddressDescription[] _ExpandDistributionList(IJalmeZoSession sessionJalmeZo, string addresses)
        {
            AddressDescription2[] senderAddressDescription = _DeserializeAddressDescription(addresses);
            AddressDescription[] expansion = DistributionListHelper.Expand(sessionJalmeZo.Session, senderAddressDescription);
            return expansion;
        }
    }
}
