/*
 * Keeps the sender and recipient state of a mail address editor form in the partial form model. On
 * load it stores a submitted flag for existing messages, or a contact value for new ones. Before
 * saving it persists addresses and adds the To, copy and blind copy recipients to the suggested
 * contacts store. It also removes suggested contacts that the client's posted autocomplete list no
 * longer holds. Both paths then rebuild the sender addresses, default From address and menu
 * dictionary, keyed by the form's unique name, before calling the base class.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.SuggestedContacts;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging;
using System.Web.Script.Serialization;
using DS;

namespace JalmeZo.Web.MailControls.Models
{
    public class AddressEditorsPartialContainerObjectController : AddressesPartialContainerObjectController
    {
        /// <summary>
        /// Address type filtered out of the sender list when the mail library denies sending to
        /// internal addresses.
        /// </summary>
        private const string JALMEZO_ADDRESS_TYPE = "JALMEZO";

        public AddressEditorsPartialContainerObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// Existing messages get a submitted-and-sent flag. New messages copy the string value of
        /// the property named by the hex tag into "SendOnContacts", but only when that property
        /// exists. Sender values are rebuilt before the base load runs.
        /// </summary>
        protected override void _BeforeLoadMessage(MessageHelper messageHelper)
        {
            if(! _PartialFormModel.IsNew)
                _PartialFormModel.SetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "Submitted", messageHelper.IsSubmittedAndSended());
            else
            {
                IObjectPropertyHolder  prop = _PartialFormModel.ObjectHolder[ StringExtender.ToPropertyTag("0xF33F001E")];
                if(prop.Exists)
                    _PartialFormModel.SetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "SendOnContacts", prop.StringValue);
            }
            _ReloadPartialProps( _PartialFormModel.ObjectHolder);
            base._BeforeLoadMessage(messageHelper);
        }
        public override string UniqueName { get{return AddressEditorsPartialActionInfo.FormUniqueName;}}
        /// <summary>
        /// Shape of one entry in the JSON array posted under "NewAutocomplitionData"; value carries
        /// the address, type, name and object identifier used to rebuild an AddressDescription2.
        /// </summary>
        private class AutoComplitionData
        {
            public string label { get; set; }
            public AddressDescription2 value { get; set; }
        }
        public override void BeforeSave()
        {
            var messageHelper = new MessageHelper(_PartialFormModel.ObjectHolder, _PartialFormModel);
            var cacheableFormProperties = _PartialFormModel.PartialProperties[AddressEditorsPartialActionInfo.FormUniqueName];
            
            // The recipient table is read only after SaveAddresses has run; when it is null, no
            // suggested contacts are added.
            messageHelper.SaveAddresses();
            if(messageHelper.PersistRecipientTable != null)
            {
                var addresses = messageHelper.PersistRecipientTable;
                var suggestedContactsHelper = new SuggestedContactsHelper(_PartialFormModel.ObjectHolder.Session);
                // One list gathers descriptions from all three recipient lists, so AddContacts is
                // called once; null or empty lists are skipped.
                var descriptionList = new List<AddressDescription2>();
                var addrDesriptions = addresses.ToAddresses;
                if(addrDesriptions != null && addrDesriptions.Length > 0)
                    suggestedContactsHelper.GetAddressDescription2(descriptionList, addrDesriptions);
                addrDesriptions = addresses.CopyAddresses;
                if(addrDesriptions != null && addrDesriptions.Length > 0)
                    suggestedContactsHelper.GetAddressDescription2(descriptionList, addrDesriptions);
                addrDesriptions = addresses.BCopyAddresses;
                if(addrDesriptions != null && addrDesriptions.Length > 0)
                    suggestedContactsHelper.GetAddressDescription2(descriptionList, addrDesriptions);
                suggestedContactsHelper.AddContacts(descriptionList.ToArray());
            }
            // The whole current autocomplete list arrives as one JSON string in the first array
            // element. A null array, an empty array or an empty first string skips the deletion
            // step entirely.
            string[] newAutocomplitionDataAsStr = cacheableFormProperties["NewAutocomplitionData"] as string[];
            if(newAutocomplitionDataAsStr != null && newAutocomplitionDataAsStr.Any() && !string.IsNullOrEmpty(newAutocomplitionDataAsStr[0]))
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                var newAutocomplitionData = serializer.Deserialize<AddressEditorsPartialContainerObjectController.AutoComplitionData[]>(newAutocomplitionDataAsStr[0]);
                var suggestedContacts = new List<AddressDescription2>();
                if(newAutocomplitionData != null)
                {
                    foreach(var acData in newAutocomplitionData)
                        suggestedContacts.Add(new AddressDescription2(acData.value.Address, acData.value.Type, acData.value.Name, acData.value.ObjectOID));
                    // This helper is built from the application's session, while the one used for
                    // adding contacts above is built from the object holder's session.
                    var suggestedContactsHelper = new SuggestedContactsHelper(_ApplicationController.SessionJalmeZo);
                    if(suggestedContactsHelper.SuggestedContacts != null)
                    {
                        // Whatever Sets.Subtract returns from the stored contacts and the posted
                        // list is passed to DeleteContact; no deletion happens when the stored
                        // list is null.
                        var delSuggestedContacts = Sets.Subtract(suggestedContactsHelper.SuggestedContacts, suggestedContacts, null);
                        suggestedContactsHelper.DeleteContact(delSuggestedContacts);
                    }
                }
            }
            
            // Sender values are recomputed after the address save, so the partial properties match
            // the holder's state before the base save.
            _ReloadPartialProps(_PartialFormModel.ObjectHolder);
            base.BeforeSave();
        }
        /// <summary>
        /// From address precedence: the message's own sent-representing name, type and address come
        /// first. The effective user's default address comes next, then the first entry of that
        /// user's sender list.
        /// </summary>
        private void _ReloadPartialProps(IObjectHolder message)
        {
            AddressDescription3[] senderAddresses = null;
            AddressDescription3 messageFromAddress = null;

            // All three properties must exist; if any one is missing, the From address comes from
            // the user instead.
            if(message[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_NAME].Exists 
                && message[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_ADDRTYPE].Exists
                && message[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS].Exists
                )
            {
                messageFromAddress = new AddressDescription3()
                {
                    Name = message[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_NAME].StringValue,
                    Type = message[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_ADDRTYPE].StringValue,
                    Address = message[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS].StringValue,
                };
            }
            var denyAddr = false;
            // The flag is read from the mail library object; a null, empty or missing result
            // leaves it false.
            var props = _ApplicationController.SessionJalmeZo.GetObjectProperties(MailLibrary.Objects.LibraryOID, new TPropertyTag[] { MailLibrary.Attributes.DenySendToTheInternalAddressesJalmeZo.Tag });
            if(props != null && props.Length > 0 && props[0] != null && props[0].Exists)
                denyAddr = props[0].Property.GetbVal();

            // When the user is not acting as someone else, the current session's addresses are
            // used directly.
            if(_ApplicationController.SessionJalmeZo.ActingUserOID.IsEquals(_ApplicationController.SessionJalmeZo.ActAsUserOID))
            {
                senderAddresses = _ApplicationController.SessionJalmeZo.Session.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.All);
                if(messageFromAddress == null)
                    messageFromAddress = _ApplicationController.SessionJalmeZo.Session.MessagingManager.GetCurrentUserDefaultAddressDescription();
            }
            else
            {
                // Otherwise a cloned session is switched to act as the other user, so that user's
                // addresses and default are returned; the clone is disposed when the block ends.
                using(var session = _ApplicationController.SessionJalmeZo.Session.Clone())
                {
                    session.AccessControlManager.RoleManager.BeginActAs(_ApplicationController.SessionJalmeZo.ActAsUserOID);
                    senderAddresses = session.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.All);
                    if(messageFromAddress == null)
                        messageFromAddress = session.MessagingManager.GetCurrentUserDefaultAddressDescription();
                }
            }
            if(messageFromAddress == null && senderAddresses != null && senderAddresses.Length > 0)
                messageFromAddress = senderAddresses[0];
            // Filtering happens only when more than one address exists, so a lone JALMEZO address
            // is kept rather than leaving the list empty. Entries with a null Type are dropped
            // too, so [JALMEZO, SMTP] becomes [SMTP]. The default was chosen before this filter
            // and may still be a JALMEZO address.
            if(denyAddr && senderAddresses != null && senderAddresses.Length > 1)
                senderAddresses = senderAddresses.Where(x => x.Type != null && x.Type != JALMEZO_ADDRESS_TYPE).ToArray();
            _PartialFormModel.SetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses", senderAddresses);
            _PartialFormModel.SetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "DefaultAddress", messageFromAddress);
            // The menu dictionary is null when there are no sender addresses.
            _PartialFormModel.SetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "AddressDescriptionMenuList",
                senderAddresses != null && senderAddresses.Length > 0 ? AddressDescriptionHelper.AddressDescriptionMenuListToDictionary(senderAddresses) : null);
        }
    }
}
