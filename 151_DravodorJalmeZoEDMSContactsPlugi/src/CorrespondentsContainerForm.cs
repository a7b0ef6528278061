/*
 * Lists correspondents inside a container and adds a "write email" command that opens a new
 * outbound message in the session's Drafts folder. The To recipients are taken from the selected
 * correspondents' main contacts. The command reads each selected correspondent's main contact,
 * loads that contact's mail addresses, and keeps the first valid one. Correspondents with no main
 * contact, or with no valid address, are shown in a dialog before the message opens. After the
 * message is saved to the server, an AfterSave handler links the correspondents whose main contact
 * was found back to the message. The field _KorrIDsToAddMailLink carries those IDs from the
 * command to the handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DS;
using OID = DS.OID;
using String = System.String;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.Plugin.Recipient;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    /// <summary>
    /// Класс, реализующий форму произвольного контейнера объектов в режиме самостоятельного окна просмотра
    /// и редактирования объектов.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    internal class CorrespondentsContainerForm : PreviewInplaceContainerForm
    {
        /// <summary>
        /// The command's unique name. CorrespondentsContainerFormInfo registers an ActionInfo under
        /// this name, and ActionPerform compares against it to run the mail command.
        /// </summary>
        public static String ActiomWriteEmailName = "WriteEmail letter";
        /// <summary>
        /// Set by _WriteEmail_Perform and consumed and cleared by message_AfterSave. It holds every
        /// selected correspondent whose main contact was filled, whether or not a usable address
        /// was found for that contact.
        /// </summary>
        private OID[] _KorrIDsToAddMailLink = null;
        
        /// <summary>
        /// Атрибут контейнера.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get 
            {
                // Without an object holder there is no category to look the attribute up in, so
                // null is returned.
                if (this.ObjectHolder == null)
                    return null;

                return this.ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag];
            }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
        }

        private Boolean _CheckAddress(AddressDescription2 address)
        {
            // An address is usable only if it exists and both its Address and Type strings contain
            // a non-whitespace character; an entry with an address but a blank Type is rejected.
            if (address == null)
                return false;

            if (String.IsNullOrWhiteSpace(address.Address))
                return false;

            if (String.IsNullOrWhiteSpace(address.Type))
                return false;
                                                                                               
            return true;
        }

        /// <summary>
        /// Order matters: the Drafts folder is checked before anything else, then the selection is
        /// gathered, contacts are resolved, the not-found dialog runs, and only after that is the
        /// message created and shown modally.
        /// </summary>
        private void _WriteEmail_Perform()
        {
            IJalmeZoSession s = this.ObjectHolder.Session;
			       
            // Проверяем доступность папки Черновики.
            OID draftsFolders = s.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);
            // Without a Drafts folder, the user gets a warning and nothing further happens, not
            // even reading the selection.
            if (draftsFolders.IsEmptyOrUnspecified())
            {
                MessageBox.Show(Resource.DraftsFolderNotFound, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Выбранные объекты.
            List<OID> idsToAdd = new List<OID>();
            // Walks the selection through the first/next index pair until a negative index ends
            // it; an empty selection exits silently.
            for(int i = GetFirstSelectedIndex(); i >= 0; i = GetNextSelectedIndex(i))
                idsToAdd.Add(GetObjectOID(i));

            if (idsToAdd.Count == 0)
                return;

            // Cleared before recomputing, so an earlier run's IDs cannot leak into this message.
            _KorrIDsToAddMailLink = null;

            OID[] ids = idsToAdd.ToArray();

            List<AddressDescription2> addresses = new List<AddressDescription2>(ids.Length);
            List<OID> okKorr = new List<OID>();            
            // Maps a main contact to the first correspondent that referenced it. If two
            // correspondents share one contact, only the first is reported when that contact has
            // no usable address.
            Dictionary<OID, OID> usersMap = new Dictionary<OID, OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            List<OID>  usersIDs = new List<OID>();
            List<OID>  usersNotFoundIDs = new List<OID>();
            
                       
            // Основные контакты организаций.
            IPropertyValueHolder[][] mainContactsPVs = s.GetObjectsProperties(ids, new TPropertyTag[] { PropertyTags.Kontragent.MainContact });

            for (int i = 0; i < ids.Length; i++)
            {
                // Заполнен подстановочный атрибут.
                if (
                    mainContactsPVs[i] != null &&                    
                    mainContactsPVs[i][0].Exists)
                {
                    // The property was requested with a single tag, so index 0 is the main contact
                    // reference of correspondent i.
                    OID mainContactID = mainContactsPVs[i][0].Property.GetoidVal();

                    if (!usersMap.ContainsKey(mainContactID))
                        usersMap[mainContactID] = ids[i];

                    usersIDs.Add(mainContactID);
                    // usersIDs and okKorr grow together, one entry per correspondent with a main
                    // contact, so usersIDs may contain the same contact more than once.
                    okKorr.Add(ids[i]);

                    continue;
                }

                // Основной контакт не заполнен.
                usersNotFoundIDs.Add(ids[i]);
            }

            // The helper is loaded with the contact IDs, and its Address0 to Address3 lists are
            // read at the same position i as usersIDs.
            MailAddressesHelper mh = new MailAddressesHelper(s.Session);
           
           // Основные контакты организаций.
            if (usersIDs != null && usersIDs.Count > 0)
            {
                mh.Load(usersIDs.ToArray());

                for (int i = 0; i < usersIDs.Count; i++)
                {
                    // Takes the first usable address in order 0, 1, 2, 3. For example, if Address0
                    // has a blank Type and Address1 is complete, Address1 is added and the rest
                    // are ignored.
                    if (_CheckAddress(mh.Address0[i]))
                        addresses.Add(mh.Address0[i]);
                    else
                        if (_CheckAddress(mh.Address1[i]))
                            addresses.Add(mh.Address1[i]);
                        else
                            if (_CheckAddress(mh.Address2[i]))
                                addresses.Add(mh.Address2[i]);
                            else
                                if (_CheckAddress(mh.Address3[i]))
                                    addresses.Add(mh.Address3[i]);
                                else
                                {
                                    // No slot held a usable address, so the owning correspondent,
                                    // found through usersMap, is added to the list shown in the
                                    // not-found dialog.
                                    OID korrID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                                    if (usersMap.TryGetValue(usersIDs[i], out korrID))
                                        usersNotFoundIDs.Add(korrID);
                                }
                }

                mh.Clear();
            }

            // Published before the dialog, so a cancelled dialog still leaves these IDs in the
            // field.
            _KorrIDsToAddMailLink = okKorr.ToArray();
            
            // Если есть корреспонденты без основных контактов предложим привязать основной контакт.
            if (usersNotFoundIDs.Count > 0)
            {
                NotFoundMainContactForm f = new NotFoundMainContactForm(s, usersNotFoundIDs.ToArray());
                // Cancelling the dialog aborts the command. On OK, processing continues with the
                // addresses collected earlier; they are not re-read.
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            

            // Если есть адреса создаем новый объект сообщения.
            if (addresses != null && addresses.Count > 0)
            {
                // This is a category-level test, the same for every selected object: the link-back
                // handler is attached only when the Kontragent category is or inherits from the
                // ObjectWithMailing category.
                Boolean asAttachment = s.CategoriesManager.IsOrInheritedFrom(Kontragent.CategoryId, ObjectWithMailing.Category.CategoryOID);     
                
                using (IObjectHolder draftsFolder = s.OpenObject(draftsFolders))
                {
                    IAttributeDescriptionHolder containerAttribute = draftsFolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS];
                    IObjectHolder message = null;

                    try
                    {
                        // Создаем в папке Черновики новый объект исходящего сообщения.
                        ICategoryDescriptionHolder[] messageCategories = s.CategoriesManager.GetCategories(new OID[] { OutboundMessage.CategoryOID });
                        // The first category returned for the outbound message OID is used; if
                        // none comes back, no message is created.
                        if (messageCategories != null && messageCategories.Length > 0)
                        {
                            using (IWindowForm newForm = this._CreateNewMessagingObjectForm(draftsFolder, containerAttribute, messageCategories[0], out message))
                            {
                                // При создании объекта добавим связь на контрагента.
                                if (asAttachment)
                                    message.AfterSave += new AfterSaveObjectHolderEventHandler(message_AfterSave);

                                // Добавим адреса получателя в поле Кому (To).
                                Array.ForEach(addresses.ToArray(), delegate(AddressDescription2 ad)
                                {
                                    // Each collected address becomes a To recipient, in selection
                                    // order; a contact appearing twice yields two recipients.
                                    RecipientHelper.CreateRecipient(message, RecipientType.To, ad);
                                });

                                // Blocks until the message form closes. Any save inside it raises
                                // AfterSave while the message holder is still alive.
                                newForm.ShowModal();
                            }
                        }
                    }
                    finally
                    {
                        // The message holder is disposed whether the form opened, closed normally
                        // or threw; the form itself is disposed by its using block.
                        if (message != null)
                            message.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on a successful save to the server; local or failed saves leave the stored IDs
        /// and the subscription in place for a later save.
        /// </summary>
        private void message_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {          
            // Если сохранение завершилось успешно добавим связь на контрагента.           
            if (e.SavingToServer && e.Succeeded)
            {
                IObjectHolder message = (IObjectHolder)sender;

                if (_KorrIDsToAddMailLink != null)
                {
                    if (this.ObjectHolder != null && this.ObjectHolder.Session != null)
                    {
                        IJalmeZoSession s = this.ObjectHolder.Session;

                        OID mailID = message.Id;
                        for (int i = 0; i < _KorrIDsToAddMailLink.Length; i++)
                        {
                            OID korrID = _KorrIDsToAddMailLink[i];
                            try
                            {
                                // Adds the saved message's ID as a child under each
                                // correspondent's Mailing property.
                                s.ObjectDataManager.AddChild(korrID, PropertyTags.CA_IncomingLetter.Mailing, mailID);                                
                            }
                            catch (Exception ex)
                            {
                                // A failure for one correspondent is shown to the user, and the
                                // loop continues with the rest.
                                ExceptionForm.ShowException(ex,Text);
                            }
                        }

                        // Cleared so a second successful save does not add the links again.
                        _KorrIDsToAddMailLink = null;
                    }

                    // Removing a freshly created delegate works because delegates compare equal by
                    // target and method; the handler stops after the first successful save.
                    message.AfterSave -= new AfterSaveObjectHolderEventHandler(message_AfterSave);
                }
            }
        }

        protected IWindowForm _CreateNewMessagingObjectForm(IObjectHolder parent, IAttributeDescriptionHolder containerAttribute, ICategoryDescriptionHolder newObjectCategoryDescription, out IObjectHolder newObject)
        {            
            // The wait cursor is shown while the form is created, and newObject is assigned before
            // any early return.
            using (new SystemWaitCursor())
            {
                newObject = null;

                // If any argument is null, the method returns null and newObject stays null.
                if (parent == null || containerAttribute == null || newObjectCategoryDescription == null)
                    return null;

                return this.FormManager.CreateNewForm(
                    parent,
                    containerAttribute,
                    newObjectCategoryDescription,
                    null,
                    false,
                    out newObject);               
            }
        }
       
        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles its own commands first; the mail command runs only on an
            // exact name match.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActiomWriteEmailName)
            {
                this._WriteEmail_Perform();
                return;
            }
        }
    }
}
