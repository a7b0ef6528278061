/*
 * Builds outgoing draft mail messages from a document for the session's current user. Each public
 * CreateNewMessage call first runs _CreateMailMessage. That method finds the drafts folder, reads
 * the document's name, content and registration data, and creates the message with subject, body,
 * encoding and sender. It then links the message to the document and adds recipients resolved from
 * the document's addressee properties through _CreateRecipients. Afterwards one overload copies
 * the document's own visible attachments and the other copies the attachments given by OID. Both
 * copy with the tags in _ExludeAttachTags left out.
 */
#region using

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using DS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

#endregion using

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing
{
    /// <summary>
    /// Реализация интерфейса IMailingManagement.
    /// </summary>
    public class MailingManagement :
        Dravodor.TemplateLibrary.DisposableMarshalByRefObject,
        IMailingManagement
    {
        #region Fields

        /// <summary>
        /// Исключаемые свойства при копировании вложений.
        /// </summary>
        public static readonly DS.TPropertyTag[] _ExludeAttachTags = new DS.TPropertyTag[]
        {
            JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
            ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime,
            ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime,
            ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectSize,
            ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag,
            ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_PATHNAME,
            ApplicationServer.Converters.PropertyTag.FromString("0x613E001E"),
            ApplicationServer.Converters.PropertyTag.FromString("0xC3000102"),
            Schema.Attachments.AttachedFileExtender.Attributes.MainAttachment.Tag,
            ApplicationServer.Converters.PropertyTag.FromString("0x2EDF000B")
        };

        /// <summary>
        /// Сессия пользователя.
        /// </summary>
        private ApplicationServer.ISession _UserSession;

        /// <summary>
        /// Read from the document by _CreateRecipients as a multi-valued list of OIDs and merged
        /// with the other addressee sources.
        /// </summary>
        private static readonly DS.TPropertyTag EDMS_FIELD_KORRESPONDENTS =
            ApplicationServer.Converters.PropertyTag.FromUInt32(0x81EE0000);

        /// <summary>
        /// Read from the document as a single OID; its Id also forms the additional addressees tag
        /// built in _CreateRecipients.
        /// </summary>
        private static readonly DS.TPropertyTag EDMS_FIELD_KORRESPONDENT =
            ApplicationServer.Converters.PropertyTag.FromUInt32(0x50E10000);

        /// <summary>
        /// Read from each addressee object; when present, its OID value replaces the addressee as
        /// the object whose mail addresses are loaded.
        /// </summary>
        private static readonly DS.TPropertyTag MainContact =
            ApplicationServer.Converters.PropertyTag.FromUInt32(0x80510000);

        /// <summary>
        /// Child collection of an addressee that has no MainContact; it yields a recipient only
        /// when it holds exactly one child.
        /// </summary>
        private static readonly DS.TPropertyTag EDMS_FIELD_CONTACT_PERSONS =
            ApplicationServer.Converters.PropertyTag.FromUInt32(0x51810000);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="userSession">Сессия пользователя.</param>
        public MailingManagement(ApplicationServer.ISession userSession)
        {
            // Every data, messaging and access-control call in this class runs through this
            // session, so the drafts folder, the sender and the rights are those of its current
            // user.
            _UserSession = userSession;
        }

        #endregion Constructors

        #region Private methods

        #region Create mail messages

        #region Drafts

        /// <summary>
        /// Copies the document's attachments into the new message, leaving out hidden ones,
        /// nameless ones and five fixed file names.
        /// </summary>
        private void _AddAttachmentToMessage(
            DS.OID documentOID,
            DS.OID newMailOID)
        {
            OID[] attachOIDs = _UserSession.ObjectDataManager.GetChildren(
                new DS.OID[] { documentOID },
                new DS.TPropertyTag[] { ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS },
                default(DS.TableRestriction),
                true,
                true);
            // A document without attachments leaves the message untouched.
            if (attachOIDs == null ||
                attachOIDs.Length == 0)
                return;

            // The three tags are requested in a fixed order, so slots 0, 1 and 2 of each row are
            // checked against file name, long file name and hidden flag; a slot carrying another
            // tag is treated as absent.
            ObjectProperty[][] properties = _UserSession.ObjectDataManager.GetProperties(
                attachOIDs,
                ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME,
                ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME,
                ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN);

            List<DS.OID> oids = new List<DS.OID>();
            // Rows are used only when the result lines up one-to-one with attachOIDs, and a row
            // only when it has exactly three entries; otherwise the attachment is not copied.
            if (properties != null &&
                properties.Length == attachOIDs.Length)
                for (int i = 0; i < attachOIDs.Length; i++)
                    if (properties[i] != null &&
                        properties[i].Length == 3)
                    {
                        string fileName = string.Empty;
                        // The short file name wins, and the long one is read only when slot 0
                        // carries another tag. An empty short name is therefore not replaced, and
                        // that attachment is dropped.
                        if (properties[i][0].PropertyTag.IsEquals( // PR_ATTACH_FILENAME
                            ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME))
                        {
                            fileName = properties[i][0].Value.GetstrVal();
                        }
                        else if (properties[i][1].PropertyTag.IsEquals( // PR_ATTACH_LONG_FILENAME
                            ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
                        {
                            fileName = properties[i][1].Value.GetstrVal();
                        }
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            bool isHidden = false;
                            // A missing hidden flag counts as not hidden.
                            if (properties[i][2].PropertyTag.IsEquals( // PR_ATTACH_HIDDEN
                                 ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN))
                                isHidden = properties[i][2].Value.GetbVal();

                            // Names are compared ordinally and case-insensitively, so "SMIME.P7S"
                            // or "Original.EML" are excluded too.
                            if (!isHidden &&
                                string.Compare(fileName, "smime.p7s", StringComparison.OrdinalIgnoreCase) != 0 &&
                                string.Compare(fileName, "smime.p7m", StringComparison.OrdinalIgnoreCase) != 0 &&
                                string.Compare(fileName, "fosspgpsignature.txt", StringComparison.OrdinalIgnoreCase) != 0 &&
                                string.Compare(fileName, "original.eml", StringComparison.OrdinalIgnoreCase) != 0 &&
                                string.Compare(fileName, "original.fpk", StringComparison.OrdinalIgnoreCase) != 0)
                                oids.Add(attachOIDs[i]);
                        }
                    }

            // All kept attachments are copied in one call under PR_MESSAGE_ATTACHMENTS of the new
            // message, with _ExludeAttachTags left out of the copies.
            if (oids.Count > 0)
                _UserSession.ObjectDataManager.CopyObjects(
                    oids.ToArray(),
                    newMailOID,
                    ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS,
                    _ExludeAttachTags);
        }

        /// <summary>
        /// Создаёт получателей сообщения по корреспондентам документа проекта СЭД.
        /// </summary>
        /// <param name="documentOID">OID документа.</param>
        /// <param name="newMailOID">OID нового сообщения.</param>
        private void _CreateRecipients(OID documentOID, OID newMailOID)
        {
            OID[] controllers = null;

            // Used as a set: the keys are addressee OIDs compared with the OID equality comparer
            // and the values are unused. An OID given by several sources therefore appears once;
            // for example, a list {A, B} plus a single A yields the keys A and B.
            Dictionary<OID, object> addresses = new Dictionary<OID, object>(
                ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // Three document properties feed the set: EDMS_FIELD_KORRESPONDENTS,
            // EDMS_FIELD_KORRESPONDENT and the tag built below.
            ObjectProperty[] properties = _UserSession.ObjectDataManager.
                GetProperties(documentOID, EDMS_FIELD_KORRESPONDENTS);

            // Each source is used only when the returned property carries the requested tag, so a
            // missing property adds nothing.
            if (properties != null &&
                properties.Length != 0 &&
                properties[0].PropertyTag.IsEquals(EDMS_FIELD_KORRESPONDENTS))
            {
                Dravodor.TemplateLibrary.Sets.FillDictionary(addresses, properties[0].Value.GetMVoidVal());
            }

            properties = _UserSession.ObjectDataManager.
                GetProperties(documentOID, EDMS_FIELD_KORRESPONDENT);

            if (properties != null &&
                properties.Length != 0 &&
                properties[0].PropertyTag.IsEquals(EDMS_FIELD_KORRESPONDENT))
            {
                addresses[properties[0].Value.GetoidVal()] = null;
            }

            // Built from the Id of EDMS_FIELD_KORRESPONDENT and read with GetMVoidVal, like the
            // list above.
            TPropertyTag additionalAddressees = new TPropertyTag(0x1F00, EDMS_FIELD_KORRESPONDENT.Id);

            properties = _UserSession.ObjectDataManager.
                GetProperties(documentOID, additionalAddressees);

            if (properties != null &&
                properties.Length != 0 &&
                properties[0].PropertyTag.IsEquals(additionalAddressees))
            {
                Dravodor.TemplateLibrary.Sets.FillDictionary(addresses, properties[0].Value.GetMVoidVal());
            }

            // When no addressee is found, controllers stays null and no recipient is created.
            if (addresses.Count > 0)
                controllers = Dravodor.TemplateLibrary.Sets.GetKeyArray(addresses);

            
            var result = new List<AddressDescription2>();


            if (controllers != null &&
                controllers.Length != 0)
            {
                // When the MainContact batch lines up, each addressee lands in exactly one of
                // these lists: its contact OID goes in the first, or the addressee itself goes in
                // the second.
                List<OID> forLoadingContacts = new List<OID>();
                List<OID> forLoadingContactsPerson = new List<OID>();

                // MainContact is read for all addressees in one batch and matched to them by
                // index.
                ObjectProperty[][] contactProperties = _UserSession.ObjectDataManager.
                    GetProperties(controllers, MainContact);

                if (contactProperties != null && contactProperties.Length == controllers.Length)
                    for (int i = 0; i < controllers.Length; i++)
                    {
                        if (contactProperties[i] != null && contactProperties[i][0].PropertyTag.IsEquals(MainContact))
                        {
                            OID personContactOID = contactProperties[i][0].Value.GetoidVal();
                            forLoadingContacts.Add(personContactOID);
                            continue;
                        }
                        forLoadingContactsPerson.Add(controllers[i]);
                    }

                var helper = new MailAddressesHelper(_UserSession);
           
                if (forLoadingContacts != null && forLoadingContacts.Count > 0)
                {
                    // The loop below reads helper slot i for contact i, so the helper arrays
                    // follow the order of forLoadingContacts.
                    helper.Load(forLoadingContacts.ToArray());

                    for (int i = 0; i < forLoadingContacts.Count; i++)
                    {
                        // The first non-null of Address0 to Address3 is taken; a contact with none
                        // of them gets no recipient.
                        if (helper.Address0[i] != null)
                        {
                            result.Add(helper.Address0[i]);
                        }
                        else
                            if (helper.Address1[i] != null)
                            {
                                result.Add(helper.Address1[i]);
                            }
                            else
                                if (helper.Address2[i] != null)
                                {
                                    result.Add(helper.Address2[i]);
                                }
                                else
                                    if (helper.Address3[i] != null)
                                    {
                                        result.Add(helper.Address3[i]);
                                    }
                    }
                    // The helper is cleared before it is loaded again for contact persons.
                    helper.Clear();
                }
                
                if (forLoadingContactsPerson.Count > 0)
                {
                    for (int i = 0; i < forLoadingContactsPerson.Count; i++)
                    {
                        // Each remaining addressee is queried separately for its contact persons.
                        var persons = _UserSession.ObjectDataManager.GetChildren(
                            new DS.OID[] { forLoadingContactsPerson[i] },
                            new DS.TPropertyTag[] { EDMS_FIELD_CONTACT_PERSONS },
                            default(DS.TableRestriction),
                            true,
                            true);

                        // Only an addressee with exactly one contact person yields a recipient;
                        // none or several are skipped.
                        if (persons == null || persons.Length == 0 || persons.Length > 1)
                            continue;

                        // The single person sits at index 0, so slot 0 of each address array is
                        // read with the same priority as above.
                        helper.Load(persons);

                        if (helper.Address0[0] != null)
                        {
                            result.Add(helper.Address0[0]);
                        }
                        else
                            if (helper.Address1[0] != null)
                            {
                                result.Add(helper.Address1[0]);
                            }
                            else
                                if (helper.Address2[0] != null)
                                {
                                    result.Add(helper.Address2[0]);
                                }
                                else
                                    if (helper.Address3[0] != null)
                                    {
                                        result.Add(helper.Address3[0]);
                                    }
                    }
                }
            }

            if (result == null || result.Count == 0)
                return;

            // Each resolved address becomes one recipient object under PR_MESSAGE_RECIPIENTS. It
            // gets the Recipient category, the address, the address type, the name as both display
            // names, and recipient type 1.
            for (int i = 0; i < result.Count; i++)
                _UserSession.ObjectDataManager.CreateObject(
                    newMailOID,
                    ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_RECIPIENTS,
                    ObjectPropertyBuilder.Create(Recipient.CategoryOID, PropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create(result[i].Address, Address.PR_EMAIL_ADDRESS),
                    ObjectPropertyBuilder.Create(result[i].Type, Address.PR_ADDR_TYPE),
                    ObjectPropertyBuilder.Create(result[i].Name, PropertyTags.DisplayName),
                    ObjectPropertyBuilder.Create(result[i].Name, Recipient.PR_RECIPIENT_DISPLAY_NAME),
                    ObjectPropertyBuilder.Create(1/*MAPI_TO*/, Recipient.PR_RECIPIENT_TYPE));
        }

        /// <summary>
        /// Создает письмо из документа.
        /// </summary>
        /// <param name="documentOID">OID документа.</param>
        /// <returns>OID нового сообщения.</returns>
        private DS.OID _CreateMailMessage(DS.OID documentOID)
        {
            // Ищем OID папки черновиков пользователя
            OID messagesFolder = _GetUserDraftsFolder();

            ApplicationServer.ObjectDataManagment.IObjectDataManager objectDataManager = _UserSession.ObjectDataManager;
            
            // Читаем поля объект-документа
            ObjectProperty[] baseProperties = objectDataManager.GetProperties(
                documentOID,
                JalmeZo.ApplicationServer.
                    ObjectDataManagment.Schema.PropertyTags.DisplayName,
                JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.
                    Attributes.Content.Tag,
                Registration.Schema.Document.
                    Attributes.RegistrationRecords.Tag,
                Registration.Schema.Document.
                    Attributes.RegNumber.Tag,
                Registration.Schema.Document.
                    Attributes.RegDate.Tag,
                PropertyTags.ObjectCategoryOID);

            // A null result is reported as ObjectNotExists. Otherwise the six result slots are
            // read by position, in the order the tags were requested.
            if (baseProperties == null)
                throw new ObjectNotExists("Document " + documentOID.ToStringRepresentation() + " not exists");

            // Читаем поля объекта с содержанием
            string subject = string.Empty;
            string body = string.Empty;

            // Each slot is used only when it carries the requested tag; otherwise subject and body
            // stay empty.
            if (baseProperties[0].PropertyTag.IsEquals(
                JalmeZo.ApplicationServer.
                    ObjectDataManagment.Schema.PropertyTags.DisplayName))
                subject = baseProperties[0].Value.GetstrVal();
            if (baseProperties[1].PropertyTag.IsEquals(
                JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.
                    Attributes.Content.Tag))
                body = baseProperties[1].Value.GetstrVal();

            // Проверку поля на регистрацию документа и
            // перезаписываем строки subject, т.к. выше перезаписано его значением DisplayName объект-документа
            if (baseProperties[2].PropertyTag.IsEquals(
                JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.
                    Attributes.RegistrationRecords.Tag))
            {
                // These three stay null, MinValue and null unless their slots are found, and any
                // one left unset keeps the display-name subject.
                string newRegNumberValue = null;
                DateTime newRegDateValue = DateTime.MinValue;
                string documentCategoryName = null;

                if (baseProperties[3].PropertyTag.IsEquals(
                    JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.
                    Attributes.RegNumber.Tag))
                    newRegNumberValue = baseProperties[3].Value.GetstrVal();
                if (baseProperties[4].PropertyTag.IsEquals(
                    JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.
                    Attributes.RegDate.Tag))
                    newRegDateValue = DateTime.FromFileTime(baseProperties[4].Value.GettVal()).ToLocalTime();

                if (baseProperties[5].PropertyTag.IsEquals(JalmeZo.ApplicationServer.
                    ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
                {
                    DS.OID categoryOID = baseProperties[5].Value.GetoidVal();

                    // Only the category's display name is requested, with no attribute fields.
                    JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription categoryDescription =
                        objectDataManager.CategoriesManager.GetCategoryDescription(categoryOID,
                        ApplicationServer.ObjectDataManagment.Categories.CategoryDescription.Fields.DisplayName,
                        ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.None,
                        false);

                    // A missing description leaves the name null, which also keeps the original
                    // subject.
                    if (categoryDescription != null)
                        documentCategoryName = categoryDescription.DisplayName;
                }

                // For example, category Letter, number 15 and a registration date give "Letter 15
                // от" followed by the date, through DocumentDisplayNameFormat.
                if (!string.IsNullOrEmpty(newRegNumberValue) && newRegDateValue != DateTime.MinValue && !string.IsNullOrEmpty(documentCategoryName))
                    subject = string.Format(Resources.DocumentDisplayNameFormat, documentCategoryName, newRegNumberValue, newRegDateValue);
            }

            // Создаём сообщение в папке черновиков и связываем его с документом
            var newMailProperties = new List<ObjectProperty>();
            // Every draft gets the outbound message category and CreatedFromMailingTab set to
            // true.
            newMailProperties.Add(ObjectPropertyBuilder.Create(
                JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryOID,
                PropertyTags.ObjectCategoryOID));
            newMailProperties.Add(ObjectPropertyBuilder.Create(
                true,
                ApplicationServer.Messaging.Schema.OutboundMessage.CreatedFromMailingTab));
            // An empty subject or body is left off the message rather than stored as an empty
            // value.
            if (!string.IsNullOrEmpty(subject))
                newMailProperties.Add(ObjectPropertyBuilder.Create(
                    subject,
                    ApplicationServer.Messaging.Schema.Message.PR_SUBJECT));
            if (!string.IsNullOrEmpty(body))
            {
                // The body is stored as UTF-8 bytes, and PR_INTERNET_CPID below records the UTF-8
                // code page even when no body is set.
                byte[] bodyBytes = System.Text.Encoding.UTF8.GetBytes(body);
                newMailProperties.Add(ObjectPropertyBuilder.Create(
                    bodyBytes,
                    Signature.Attributes.Body.Tag));
            }
            newMailProperties.Add(ObjectPropertyBuilder.Create(
                System.Text.Encoding.UTF8.CodePage,
                ApplicationServer.Messaging.Schema.Message.PR_INTERNET_CPID));
            // Both address lookups use the current user of the session.
            AddressDescription3[] descriptions = _UserSession.MessagingManager.GetUsersAddressDiscriptions3(
                new OID[] { _UserSession.AccessControlManager.CurrentUserOID });
            AddressDescription3 userDefAddressDescription =
                _UserSession.MessagingManager.GetUserDefaultAddressDescription(
                _UserSession.AccessControlManager.CurrentUserOID);
            AddressDescription3 userSenderAddressDescription0 = null;
            // The user's default address wins over the first entry of the user's address list;
            // with neither, no sender properties are set.
            if (userDefAddressDescription != null)
                userSenderAddressDescription0 = userDefAddressDescription;
            else if (descriptions != null && descriptions.Length != 0)
                userSenderAddressDescription0 = descriptions[0]; // Пользователь + Дефолтный

            if (userSenderAddressDescription0 != null)
            {
                newMailProperties.Add(ObjectPropertyBuilder.Create(
                    userSenderAddressDescription0.Type,
                    ApplicationServer.Messaging.Schema.Message.PR_SENDER_ADDRTYPE));
                newMailProperties.Add(ObjectPropertyBuilder.Create(
                    userSenderAddressDescription0.Address,
                    ApplicationServer.Messaging.Schema.Message.PR_SENDER_EMAIL_ADDRESS));
                newMailProperties.Add(ObjectPropertyBuilder.Create(
                    userSenderAddressDescription0.Name,
                    ApplicationServer.Messaging.Schema.Message.PR_SENDER_NAME));
            }

            // Создание сообщения (и сохранение отправителя)
            OID newMailOID = objectDataManager.CreateObject(
                messagesFolder,
                JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS,
                newMailProperties.ToArray());

            // Связываемся с документом - проектом СЭД
            objectDataManager.AddChild(
                documentOID,
                ApplicationServer.Messaging.Schema.ObjectWithMailing.
                Attributes.Mailing.Tag,
                newMailOID);

            // Добавление получателей
            _CreateRecipients(documentOID, newMailOID);

            // By now the message is in the drafts folder, is listed under the document's Mailing
            // attribute and has its recipients; attachments are left to the caller.
            return newMailOID;
        }


        #endregion Drafts

        #endregion Create mail messages

        #endregion Private methods

        #region Public methods

        #region Create mail messages

        #region Drafts

        /// <summary>
        /// Создает новое исходящее сообщение.
        /// </summary>
        /// <param name="documentOID">OID документа.</param>
        /// <param name="copyWithAttach">Значение, определяющее надо ли вложить в сообщение основное вложение документа.</param>
        /// <returns>OID черновика.</returns>
        public DS.OID CreateNewMessage(
            DS.OID documentOID,
            bool copyWithAttach)
        {
            // Document attachments are added only on request, after the draft and its recipients
            // exist.
            DS.OID newMailOID = _CreateMailMessage(documentOID);

            if (copyWithAttach)
                _AddAttachmentToMessage(documentOID, newMailOID);

            return newMailOID;
        }

        /// <summary>
        /// Создаёт новое исходящее сообщение с необходимыми получателями
        /// Используется при создании нового сообщения в клиенте
        /// </summary>
        /// <param name="documentOID">OID документа - проекта СЭД</param>
        /// <param name="attachmentOIDs">OID'ы вложений, которые нужно скопировать в сообщение.</param>
        /// <returns>OID нового, созданного сообщения.</returns>
        public DS.OID CreateNewMessage(
            DS.OID documentOID,
            params DS.OID[] attachmentOIDs)
        {
            DS.OID newMailOID = _CreateMailMessage(documentOID);

            // Unlike the other overload, the given OIDs are copied as they are, without the
            // hidden-flag or file-name checks, though _ExludeAttachTags still applies.
            if (attachmentOIDs != null && attachmentOIDs.Length > 0)
            {
                _UserSession.ObjectDataManager.CopyObjects(
                    attachmentOIDs,
                    newMailOID,
                    ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS,
                    _ExludeAttachTags);
            }

            return newMailOID;
        }


        #endregion Drafts

        #endregion Create mail messages
        #endregion Public methods

        #region IMailingManagement Members

        /// <summary>
        /// Возвращает OID папки черновиков текущего пользователя.
        /// </summary>
        /// <returns>OID папки черновиков текущего пользователя.</returns>
        private DS.OID _GetUserDraftsFolder()
        {
            DS.OID result = ApplicationServer.Converters.OID.Unspecified;

            // The drafts folder comes from the session's messaging manager.
            result = _UserSession.MessagingManager.GetSpecialMessagingFolder(
                ApplicationServer.Messaging.SpecialMessagingFolder.Drafts);

            // An empty or unspecified folder stops message creation with ApplicationException
            // before any object is created, since this runs first in _CreateMailMessage.
            if (result.IsEmptyOrUnspecified())
                throw new ApplicationException(Resources.DraftsFolderNotFound);

            return result;
        }

        #endregion
    }
}
