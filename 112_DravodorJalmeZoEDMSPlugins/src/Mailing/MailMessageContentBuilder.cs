/*
 * Fills a newly created outgoing mail message from an EDMS document and ties the message form's
 * address book to the document's correspondents. AddContentAndAdviceOnEvents first calls
 * SendDocument_PrepareMailForm. That method collects correspondent OIDs from the document,
 * resolves each to one mail address, and writes recipients, body and subject through an
 * EDMSMailHelper bound to the message. It then hooks the first outbound message form found in the
 * window. AddressBookShowing adds personal and correspondent address books, AfterShow can open the
 * address book once, and AfterShutDown removes the handlers. The source document in _ObjectHolder
 * is shared by all of these and is read again when the handlers fire.
 */
#region Using directives

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.Messaging.Plugin.MailingContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using TPropertyTag = DS.TPropertyTag;
using OID = DS.OID;
using OidConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using AccessControlTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
using ObjectDataTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using DS;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Mailing
{
    /// <summary>
    /// One instance serves one source document; its handlers keep this instance reachable from the
    /// form until AfterShutDown detaches them.
    /// </summary>
    public class MailMessageContentBuilder // class for MailForm manupulation (placing automatically generated addressee, content and subject)
    {
        /// <summary>
        /// Combined with the id of the incoming-letter correspondent property to build a second tag
        /// for the linked form of that property. Both the form preparation and the address-book
        /// handler use this tag.
        /// </summary>
        private const short LinkedPropertyType = 7936;

        /// <summary>
        /// Set once in the constructor and never replaced. Every method and event handler reads the
        /// document's properties and session through it.
        /// </summary>
        private IObjectHolder _ObjectHolder;

        public MailMessageContentBuilder(IObjectHolder sourceDocument)
        {
            _ObjectHolder = sourceDocument;
        }

        /// <summary>
        /// The creationgDocumentWithXml flag is passed straight to SendDocument_PrepareMailForm,
        /// where it picks the automatic body and subject texts.
        /// </summary>
        public void AddContentAndAdviceOnEvents(NewMailEventArgs e, bool creationgDocumentWithXml)
        {
            IObjectHolder messageObjectHolder = e.CreatedMessage;

            // Without a created message there is nothing to fill, so neither the content nor the
            // form events are touched.
            if (messageObjectHolder == null)
            {
                return;
            }

            // The helper reads from the source document and writes into the message set on the
            // next line, so MessageHolder must be assigned before the form is prepared.
            EDMSMailHelper EDMSMailHelper = new EDMSMailHelper(_ObjectHolder);

            EDMSMailHelper.MessageHolder = messageObjectHolder;

            // Form events are only hooked after the message content has been prepared
            // successfully.
            if (!SendDocument_PrepareMailForm(EDMSMailHelper, creationgDocumentWithXml))
            {
                return;
            }

            IWindowForm window = e.WindowForm;

            if (window == null)
            {
                return;
            }

            // Inplace forms can only be enumerated through the default window form, so any other
            // window type ends the method here.
            IDefaultWindowForm dwindow = window as IDefaultWindowForm;

            if (dwindow == null)
            {
                return;
            }

            IOutboundMessageForm outboundMessageForm = null;

            // Only the first inplace view whose form is an IOutboundMessageForm is hooked; both
            // branches below leave the loop after it.
            foreach (object o in dwindow.InplaceFormCollectionContainer)
            {
                IInplaceFormView view = o as IInplaceFormView;
                if (view != null && view.InplaceForm != null)
                {
                    outboundMessageForm = view.InplaceForm as IOutboundMessageForm;

                    if (outboundMessageForm != null)
                    {
                        // пошук адресата
                        outboundMessageForm.MailRecipientsContainer.AddressBookShowing += MailRecipientsContainer_AddressBookShowing;

                        // якщо закривається - відписатися від необхідних подій
                        outboundMessageForm.AfterShutDown += new EventHandler(outboundMessageForm_AfterShutDown);

                        // When the helper does not ask for the address book after load, only the
                        // search and shutdown handlers stay attached.
                        if (!EDMSMailHelper.ShowAddressBookAfterLoad)
                        {
                            break;
                        }

                        // якщо форму показано - відобразити необхідні дані
                        outboundMessageForm.AfterShow += new EventHandler(outboundMessageForm_AfterShow);

                        // Returning here rather than breaking keeps a second outbound form, if
                        // any, from being hooked as well.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once when the hooked form closes and detaches both handlers attached in
        /// AddContentAndAdviceOnEvents. This releases the form's references to this builder.
        /// </summary>
        private void outboundMessageForm_AfterShutDown(object sender, EventArgs e)
        {
            IOutboundMessageForm outboundMessageForm = sender as IOutboundMessageForm;

            if (outboundMessageForm == null)
            {
                return;
            }

            // A new delegate removes the original subscription because C# delegates compare equal
            // by target and method.
            outboundMessageForm.AfterShutDown -= new EventHandler(outboundMessageForm_AfterShutDown);
            outboundMessageForm.MailRecipientsContainer.AddressBookShowing -= MailRecipientsContainer_AddressBookShowing;
        }

        /// <summary>
        /// Opens the address book on the first show only; the handler removes itself right after,
        /// so later shows of the same form do nothing here.
        /// </summary>
        private void outboundMessageForm_AfterShow(object sender, EventArgs e)
        {
            IOutboundMessageForm outboundMessageForm = sender as IOutboundMessageForm;

            if (outboundMessageForm == null)
            {
                return;
            }

            // відобразити контейнер адрес
            outboundMessageForm.MailRecipientsContainer.ShowAddressBook();
            outboundMessageForm.AfterShow -= new EventHandler(outboundMessageForm_AfterShow);
        }
        
        /// <summary>
        /// Builds the recipient list, body and subject for the message held by the helper.
        /// Correspondent OIDs are gathered into a set from three document properties, then each is
        /// turned into at most one address. The method returns true at its end; nothing in its body
        /// returns false.
        /// </summary>
        private bool SendDocument_PrepareMailForm(EDMSMailHelper EDMSMailHelper, bool creationgDocumentWithXml)
        {

            if (_ObjectHolder != null)
            {
                // Resets the cached properties of the source document before the correspondent and
                // content properties are read below.
                _ObjectHolder.Session.CacheManager.ResetProperties(_ObjectHolder.Id, null);
            }
  
           
            // The wait cursor lasts for the whole block, including the server calls, and is
            // disposed on return or on an exception.
            using (new SystemWaitCursor())
            {
               
                OID[] kontragentsOIDs = null;
                // Used as a set: keys are OIDs, values are always null, and the OID comparer
                // merges duplicates. For example, outgoing correspondents {A, B} plus incoming
                // correspondent B leave the keys {A, B}.
                Dictionary<OID, object> korrespondentsAsSetOfOIDs = new Dictionary<OID, object>(OidConverter.EqualityComparer.Instance);



                IObjectPropertyHolder korrespondents = _ObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS];

                if (korrespondents != null && korrespondents.Attribute != null && korrespondents.Exists)
                {
                    Sets.FillDictionary(korrespondentsAsSetOfOIDs, korrespondents.OIDs);
                }


                IObjectPropertyHolder korrespondent = _ObjectHolder[PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT];

                if (korrespondent != null && korrespondent.Exists)
                {
                    // The indexer assignment adds the key or overwrites it, so a correspondent
                    // already taken from the outgoing list causes no duplicate-key exception.
                    korrespondentsAsSetOfOIDs[korrespondent.OID] = null;
                }



                // Reads the linked form of the incoming correspondent property, using the tag
                // built from LinkedPropertyType and the property id.
                TPropertyTag hostObject = new TPropertyTag(LinkedPropertyType, PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT.Id);

                IObjectPropertyHolder hostedKorrespondent = _ObjectHolder[hostObject];

                if (hostedKorrespondent != null && hostedKorrespondent.Attribute != null && hostedKorrespondent.Exists)
                {
                    Sets.FillDictionary(korrespondentsAsSetOfOIDs, hostedKorrespondent.OIDs);
                }



                if (korrespondentsAsSetOfOIDs.Count > 0)
                {
                    // kontragentsOIDs stays null when no correspondent was found, and the guard
                    // below then skips address resolution entirely.
                    kontragentsOIDs = Sets.GetKeyArray(korrespondentsAsSetOfOIDs);
                }


                List<AddressDescription2> addresses = new List<AddressDescription2>();


                if (kontragentsOIDs != null && kontragentsOIDs.Length != 0)
                {
                    List<OID> mainContactsOIDs = new List<OID>();
                    List<OID> contactPersonsOIDs = new List<OID>();

                    IPropertyValueHolder[][] kontragentsProperties;

                    // Only the main-contact property is requested, so index 0 of each row is that
                    // property. Row i matches kontragentsOIDs[i].
                    kontragentsProperties = _ObjectHolder.Session.GetObjectsProperties(kontragentsOIDs, new[] { PropertyTags.Kontragent.MainContact });

                    for (int i = 0; i < kontragentsOIDs.Length; i++)
                    {
                        // A correspondent with a main contact is addressed through that contact.
                        // One without a main contact is kept for the contact-person lookup below.
                        // For example, [A (main contact M), B (none)] gives main contacts [M] and
                        // contact persons [B].
                        if (kontragentsProperties[i] != null && kontragentsProperties[i][0].Exists)
                        {
                            OID oid = kontragentsProperties[i][0].Property.GetoidVal();

                            mainContactsOIDs.Add(oid);
                        }
                        else
                        {
                            contactPersonsOIDs.Add(kontragentsOIDs[i]);
                        }
                    }

                    MailAddressesHelper mailAddressHelper = new MailAddressesHelper(_ObjectHolder.Session.Session);

                    if (mainContactsOIDs != null && mainContactsOIDs.Count > 0)
                    {
                        // Loads all main contacts in one call. AddressN[i] then holds the address
                        // slots of mainContactsOIDs[i].
                        mailAddressHelper.Load(mainContactsOIDs.ToArray());

                        for (int i = 0; i < mainContactsOIDs.Count; i++)
                        {
                            // Takes the first non-null of the four address slots in order 0 to 3.
                            // A contact with all four empty adds no recipient.
                            if (mailAddressHelper.Address0[i] != null)
                            {
                                addresses.Add(mailAddressHelper.Address0[i]);
                            }
                            else if (mailAddressHelper.Address1[i] != null)
                            {
                                addresses.Add(mailAddressHelper.Address1[i]);
                            }
                            else if (mailAddressHelper.Address2[i] != null)
                            {
                                addresses.Add(mailAddressHelper.Address2[i]);
                            }
                            else if (mailAddressHelper.Address3[i] != null)
                            {
                                addresses.Add(mailAddressHelper.Address3[i]);
                            }
                        }


                        mailAddressHelper.Clear();
                    }

                    if (contactPersonsOIDs.Count != 0)
                    {
                        for (int i = 0; i < contactPersonsOIDs.Count; i++)
                        {
                            // шукаємо головну особу, якщо і таке вийде - надсилаєм їй
                            OID[] contactPersons = _ObjectHolder.Session.ObjectDataManager.GetChildren(new [] { contactPersonsOIDs[i] }, new[] { PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS }, new TableRestriction(), true, true);

                            // The address is used only when the correspondent has exactly one
                            // contact person. With none or with several, that correspondent gets
                            // no recipient.
                            if (contactPersons != null && contactPersons.Length != 0 && contactPersons.Length <= 1)
                            {
                                mailAddressHelper.Load(contactPersons);

                                // Index 0 is the single contact person just loaded. The same slot
                                // order 0 to 3 decides which address is taken.
                                if (mailAddressHelper.Address0[0] != null)
                                {
                                    addresses.Add(mailAddressHelper.Address0[0]);
                                }
                                else if (mailAddressHelper.Address1[0] != null)
                                {
                                    addresses.Add(mailAddressHelper.Address1[0]);
                                }
                                else if (mailAddressHelper.Address2[0] != null)
                                {
                                    addresses.Add(mailAddressHelper.Address2[0]);
                                }
                                else if (mailAddressHelper.Address3[0] != null)
                                {
                                    addresses.Add(mailAddressHelper.Address3[0]);
                                }
                            }
                        }
                    }
                }

                // Якщо формується черень з кількох - додаємо його на форму
                if (addresses != null && addresses.Count > 0)
                {
                    // When no address was resolved, the To list set by the helper is left
                    // unchanged.
                    EDMSMailHelper.To = addresses.ToArray();               
                }

                // Формування тіла документа. В залежності від того, чи створ. XML-пакет або документ до ескпорту

                if (creationgDocumentWithXml)
                {
                    // that`s why can`t watch the content of document, now it will send with content that is created automatically

                    EDMSMailHelper.Body = Resources.AutomaticGenerationWhenXmlIsAttached;
                }
                else
                {
                    // тіло листа - зміст вихідного листа або резолюція
                    IObjectPropertyHolder contentProperty = _ObjectHolder[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT];

                    // When the document has no content property, the body is left as it was.
                    if (contentProperty != null && contentProperty.Exists)
                    {
                            EDMSMailHelper.Body = contentProperty.StringValue;
                    }
                }

                IObjectPropertyHolder displayNameProperty = _ObjectHolder[ObjectDataTags.DisplayName];

                if (displayNameProperty != null && displayNameProperty.Exists)
                {
                    // The subject is written directly on the message object through its PR_SUBJECT
                    // property rather than through the helper. It is set only when the document
                    // has a display name.
                    IObjectPropertyHolder subject = EDMSMailHelper.MessageHolder[Message.PR_SUBJECT];

                    // тема листа - відображуване ім'я в документі
                    
                    if (subject != null)
                    {
                        if (creationgDocumentWithXml)
                        {
                            // The document's display name is inserted into the automatic-subject
                            // resource as the format argument.
                            subject.StringValue = string.Format(Resources.AutomaticGenerationMailSubject, displayNameProperty.StringValue);
                        }
                        else
                        {
                            subject.StringValue = displayNameProperty.StringValue;
                        }

                    }
                    else
                    {
                        if (creationgDocumentWithXml && subject != null)
                        {
                            subject.StringValue = Resources.AutomaticGenerationMailSubject;
                              
                        }
                    }
                }


                
                return true;
            }
        }

        // пошук адресата, якщо кнопку було натиснуто
        private void MailRecipientsContainer_AddressBookShowing(object sender, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.AddressBookShowingCancelEventArgs e)
        {
            // Looks up the user's private entry point under the acting user. The contacts folder
            // is then taken from the first entry found.
            OID[] personalContainers =  _ObjectHolder.Session.ObjectDataManager.GetChildren(_ObjectHolder.Session.ActAsUserOID, AccessControlTags.UserPrivateEntryPoint);

            // The acting user's display name becomes the caption of the personal contacts book
            // added below.
            string userObjectName = _ObjectHolder.Session.GetObjectsDisplayNames(new[] { _ObjectHolder.Session.ActAsUserOID })[0];

            if (personalContainers.Length != 0)
            {
                personalContainers = _ObjectHolder.Session.ObjectDataManager.GetChildren(personalContainers[0], RootMessagesFolder.PR_IPM_CONTACTS_OID);

                if (personalContainers.Length != 0)
                {
                    // The personal book is added only when both the private entry point and its
                    // contacts folder exist.
                    e.Form.AdditionalAddressBooks.Add(
                        new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.AddressBookContainerInfo()
                        {
                            DisplayName = userObjectName,
                            Object = _ObjectHolder.Session.OpenObject(personalContainers[0]),
                            ContainerTag = AccessControlTags.GroupContainer
                        }
                        );
                }
            }

            IObjectPropertyHolder korrespondent = _ObjectHolder[PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT];

            if (korrespondent != null && korrespondent.Exists)
            {
                // Selects the incoming correspondent and adds its contact persons as a book. A
                // later block that finds correspondents replaces this selection.
                e.Form.SelectedAddressBookOID = korrespondent.OID;
                e.Form.AdditionalAddressBooks.Add(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.AddressBookContainerInfo() { Object = _ObjectHolder.Session.OpenObject(korrespondent.OID), ContainerTag = PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS });
            }

            korrespondent = _ObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS];

            if (korrespondent != null && korrespondent.Exists)
            {
                OID[] contactPersonsOID = korrespondent.OIDs;

                // Selects the first outgoing correspondent, while every correspondent in the list
                // is still added as its own book. For example, [A, B] selects A and adds books for
                // A and B.
                e.Form.SelectedAddressBookOID = contactPersonsOID[0]; // оболонка буде відображати в першому "стовпчику" 1й  контрагент

                for (int i = 0; i < contactPersonsOID.Length; i++)
                {
                    e.Form.AdditionalAddressBooks.Add(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.AddressBookContainerInfo() { Object = _ObjectHolder.Session.OpenObject(contactPersonsOID[i]), ContainerTag = PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS });
                }
            }

            TPropertyTag tag = new TPropertyTag(LinkedPropertyType, PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT.Id);

            IObjectPropertyHolder linkedKortespondent = _ObjectHolder[tag];
 
            if (linkedKortespondent != null && linkedKortespondent.Attribute!=null && linkedKortespondent.Exists)
            {
                OID[] contactPersonsOID = linkedKortespondent.OIDs;

                // Applied after the outgoing list, so when both properties exist this block's
                // first correspondent is the one selected.
                e.Form.SelectedAddressBookOID = contactPersonsOID[0]; // оболонка буде відображати в першому "стовпчику" 1й  контрагент

                for (int i = 0; i < contactPersonsOID.Length; i++)
                {
                    e.Form.AdditionalAddressBooks.Add(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.AddressBookContainerInfo() { Object = _ObjectHolder.Session.OpenObject(contactPersonsOID[i]), ContainerTag = PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS });
                }
            }



            // Added on every call, whatever correspondents the document has.
            e.Form.ExcludeAddressBooks.Add(Objects.ActorsDictionaryOID);
        }

    }
}
