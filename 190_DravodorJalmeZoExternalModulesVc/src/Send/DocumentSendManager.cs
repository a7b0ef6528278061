/*
 * Turns a request to send a document into a stored send record plus a queue entry. Send reads the
 * document's correspondent through the admin session and takes that counterparty's EDRPOU code. It
 * then takes the counterparty's Vchasno mailbox or, failing that, its e-mail, creates a record
 * under the document's SendRecords attribute and creates one child object per signature.
 * SendMultilateralDocument only checks that the document lists at least two correspondents, then
 * creates a record flagged as multilateral with no recipient data. Both methods write inside a
 * transaction, then hand a SendRecordBase built from the new record's OID to the shared queue and
 * return that OID.
 */
namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Send
{
    using System;
    using DS;
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ApplicationServer;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

    using Dravodor.JalmeZo.ExternalModules.Vchasno.Queue;
    using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
    using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.SendRecordQueue;
    using Dravodor.TemplateLibrary.Queue;
    using Dravodor.TemplateLibrary;
    using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
    using Kontragent = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent;
    using Multiside = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;

    /// <summary>
    /// Holds three collaborators set once in the constructor: the admin session does every read and
    /// write, the user session supplies only the sender's OID, and the queue receives each new
    /// record.
    /// </summary>
    internal class DocumentSendManager : DisposableMarshalByRefObject, IDocumentSendManager
    {
        #region Поля

        private JalmeZo.ApplicationServer.ISession _AdminSession; //Сессия с правами администратора.
        private JalmeZo.ApplicationServer.ISession _UserSession; //Сессия. Используем для вычисления ОИД пользователя, инициировавшего обмен документом.
        /// <summary>
        /// Receives one SendRecordBase from each successful call, after that record's database
        /// object has been created.
        /// </summary>
        private  Dravodor.TemplateLibrary.Queue.IQueue _Queue;

        #endregion Поля

        #region Конструкторы

        /// <summary>
        /// Конструктор объекта класса.
        /// </summary>
        /// <param name="adminSession">Сессия с правами администратора.</param>
        /// <param name="userSession">Сессия пользователя, инициировавшего обмен документом.</param>
        /// <param name="queue">Очередь обработки операций по документам</param>
        public DocumentSendManager(JalmeZo.ApplicationServer.ISession adminSession, FD.IUserSession userSession, Dravodor.TemplateLibrary.Queue.IQueue queue)
        {
            _AdminSession = adminSession;
            // The passed user session must also implement ISession; otherwise this cast throws
            // InvalidCastException when the manager is built.
            _UserSession = (JalmeZo.ApplicationServer.ISession)userSession;
            _Queue = queue;
        }

        #endregion Конструкторы

        #region Открытые методы

        /// <summary>
        /// Sends to the single correspondent named in the document. All checks run before anything
        /// is written, so a missing correspondent, code or mailbox throws ObjectNotExists and
        /// leaves no record and no queue entry. fileOID, signatureOfOneParty and an optional
        /// categoryOID are copied into the record, and the returned OID is the created record's.
        /// </summary>
        public DS.OID Send(DS.OID documentID, DS.OID fileOID, SignatureInfo[] documentSignatures, bool signatureOfOneParty, DS.OID categoryOID)
        {
            #region Получаем информацию о получателе

            //Контрагент.
            DS.ObjectProperty[] props = _AdminSession.ObjectDataManager.GetProperties(documentID, new DS.TPropertyTag[] { PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT });
            // Fails when nothing comes back or when the single entry returned carries a different
            // tag, which the code treats as the correspondent not being set.
            if (props == null || props.Length == 0 || !(props[0].PropertyTag.IsEquals(PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT)))
                throw new ObjectDataManagment.ObjectNotExists(String.Format(Resource.InDocumentNotSpecifiedCorrespondentError, documentID.ToStringRepresentation()));

            //ОИД получателя.
            DS.OID kontragentOID = props[0].Value.GetoidVal();
            // Asks for three properties in a fixed order: index 0 is the EDRPOU code, 1 the
            // Vchasno mailbox and 2 the e-mail; the checks below rely on these positions.
            props = _AdminSession.ObjectDataManager.GetProperties(kontragentOID, PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE,
                                                                                 Kontragent.Attributes.MailboxForVchasno.Tag,
                                                                                 PropertyTags.Kontragent.PR_EMAIL_ADDRESS);
            // Any count other than three is treated as a missing counterparty object, before the
            // individual tags are examined.
            if (props == null || props.Length != 3)
                throw new ObjectDataManagment.ObjectNotExists(kontragentOID.ToStringRepresentation());

            if (!(props[0].PropertyTag.IsEquals(PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE)))
                throw new ObjectDataManagment.ObjectNotExists(String.Format(Resource.InСorrespondentNotEDRPOUCodeError, kontragentOID.ToStringRepresentation()));

            //Почтовый ящик получателя (для отправки). Может быть указан явно или взят из адреса электронной почты контрагента.
            string recipientEdrpou = props[0].Value.GetstrVal();
            string recipientEmail = String.Empty;

            // A slot whose tag differs from the requested one counts as absent. The explicit
            // mailbox wins, the e-mail at index 2 is used only when the mailbox is absent, and the
            // call throws if both are absent. For example, a counterparty with only an e-mail gets
            // recipientEmail set to that address.
            if (!(props[1].PropertyTag.IsEquals(Kontragent.Attributes.MailboxForVchasno.Tag)))
            {
                if (!(props[2].PropertyTag.IsEquals(PropertyTags.Kontragent.PR_EMAIL_ADDRESS)))
                    throw new ObjectDataManagment.ObjectNotExists(String.Format(Resource.InCorrespondentNotMailboxVchasnoError, kontragentOID.ToStringRepresentation()));
                recipientEmail = props[2].Value.GetstrVal();
            }
            else
            {
                recipientEmail = props[1].Value.GetstrVal();
            }

            #endregion Получаем информацию о получателе

            // The sender is taken from the initiating user's session, while all writes below run
            // through the admin session.
            DS.OID senderUser = _UserSession.AccessControlManager.CurrentUserOID;

            List<DS.ObjectProperty> sendRecordProps = new List<DS.ObjectProperty>()
            {
                ObjectPropertyBuilder.Create(SendRecordQueue.Category.ID,           JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Resource.QueueRecordName,              JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(recipientEdrpou,                       Schema.BaseRecord.Attributes.RecipientEdrpou.Tag),
                ObjectPropertyBuilder.Create(recipientEmail,                        Schema.BaseRecord.Attributes.RecipientEmail.Tag),
                ObjectPropertyBuilder.Create(senderUser,                            Schema.BaseRecord.Attributes.SenderUser.Tag),
                ObjectPropertyBuilder.Create(fileOID,                               Schema.BaseRecord.Attributes.FileToSend.Tag),
                ObjectPropertyBuilder.Create(signatureOfOneParty,                   Schema.BaseRecord.Attributes.SignatureOfOneParty.Tag)
            };

            // The category attribute is written only when a real OID was passed; the
            // SendRecordBase below still receives categoryOID as given.
            if (!categoryOID.IsEmptyOrUnspecified())
                sendRecordProps.Add(ObjectPropertyBuilder.Create(categoryOID, Schema.BaseRecord.Attributes.Category.Tag));

            DS.OID resultData = JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            // The record and its signature children are created in one transaction so they are
            // stored together; when BeginTransactionIfNotExist returns null, no commit is made
            // here.
            using (JalmeZo.ApplicationServer.ITransaction t = this._AdminSession.TransactionManager.BeginTransactionIfNotExist())
            {
                resultData = _AdminSession.ObjectDataManager.CreateObject(documentID, DocumentOutgoing.Attributes.SendRecords.Tag, sendRecordProps.ToArray());
                // A null signature array and an empty one both lead to no signature objects.
                if (documentSignatures != null)
                {
                    // Numbering starts at 1 and follows array order: with three signatures the
                    // display names are Resource.SignatureText formatted with 1, 2 and 3.
                    int order = 1;
                    foreach (SignatureInfo sigInfo in documentSignatures)
                    {
                        List<DS.ObjectProperty> sigProps = new List<DS.ObjectProperty>();
                        sigProps.Add(ObjectPropertyBuilder.Create(SignatureAndStamp.Category.ID, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                        string sortText = String.Format(Resource.SignatureText, order);
                        sigProps.Add(ObjectPropertyBuilder.Create(sortText, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
                        sigProps.Add(ObjectPropertyBuilder.Create(sigInfo.SignatureOID, SignatureAndStamp.Attributes.Signature.Tag));
                        // The stamp is optional for each signature, while the signature OID is
                        // written for every entry.
                        if (!sigInfo.StampOID.IsEmptyOrUnspecified())
                            sigProps.Add(ObjectPropertyBuilder.Create(sigInfo.StampOID, SignatureAndStamp.Attributes.Stamp.Tag));
                        order++;

                        // Each signature object becomes a child of the new send record under its
                        // SignaturesAndStamps attribute, not a child of the document.
                        _AdminSession.ObjectDataManager.CreateObject(resultData, BaseRecord.Attributes.SignaturesAndStamps.Tag, sigProps.ToArray());
                    }
                }

                if (t != null)
                    t.Commit();
            }

            //На этом этапе объект SendRecord'а уже сохранен в БД
            SendRecordBase sendRecord = new SendRecordBase(resultData, senderUser, documentID, recipientEdrpou, recipientEmail, fileOID, documentSignatures, false, signatureOfOneParty, categoryOID);

            // The record is enqueued only after the transaction block has finished, so an
            // exception during creation leaves the queue untouched.
            _Queue.AddToQueue(sendRecord);

            return resultData;
        }

        /// <summary>
        /// Добавить документ в очередь на отправку корреспондентам, перечисленным в свойстве "Корреспонденты дополнительно".
        /// ВЫ ДОЛЖНЫ ЗАРАНЕЕ ОБЕСПЕЧИТЬ, ЧТО ДОПОЛНИТЕЛЬНЫЕ КОРРЕСПОНДЕНТЫ ФИЗИЧЕСКИ ПРИСУТСТВУЮТ В ДОКУМЕНТЕ, Т.Е. ДОБАВЛЕНЫ БУДУТ ЭЛЕМЕНТЫ СПРАВОЧНИКА.
        /// </summary>
        /// <param name="documentID">ОИД документа, который будет отправлен.</param>
        /// <param name="fileOID">ОИД файла (ОИД объекта DDS.IDocumentFile) в объектной памяти, который будет отправлен</param>
        /// <returns>ОИД объекта класса SendRecordBase, созданного в БД для хранения информации об обмене.</returns>
        public DS.OID SendMultilateralDocument(DS.OID documentID, DS.OID fileOID, DS.OID categoryOID)
        {
            #region Проверки

            // Only the number of children under Records is used here; this method does not read
            // the correspondent objects themselves.
            DS.OID[] correspondents = _AdminSession.ObjectDataManager.GetChildren(documentID, Multiside.Document.Attributes.Records.Tag);
            if (correspondents == null || correspondents.Length == 0)
                throw new ObjectDataManagment.ObjectNotExists(Resource.CorrespondentsMultilateralNotSpecifiedError);

            // A single correspondent is rejected with JalmeZoException, while zero gives
            // ObjectNotExists, so callers can tell the two cases apart by exception type.
            if (correspondents.Length == 1)
                throw new JalmeZoException(Resource.SpecifyMoreCorrespondentText);

            #endregion Проверки

            DS.OID senderUser = _UserSession.AccessControlManager.CurrentUserOID;

            // Unlike the record in Send, this one has no recipient code, e-mail or
            // one-party-signature attribute; IsMultilateral is set to true instead.
            List<DS.ObjectProperty> sendRecordProps = new List<DS.ObjectProperty>()
            {
                ObjectPropertyBuilder.Create(SendRecordQueue.Category.ID,           JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Resource.QueueRecordName,              JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(true,                                  Schema.BaseRecord.Attributes.IsMultilateral.Tag),
                ObjectPropertyBuilder.Create(senderUser,                            Schema.BaseRecord.Attributes.SenderUser.Tag),
                ObjectPropertyBuilder.Create(fileOID,                               Schema.BaseRecord.Attributes.FileToSend.Tag)
            };

            if (!categoryOID.IsEmptyOrUnspecified())
                sendRecordProps.Add(ObjectPropertyBuilder.Create(categoryOID, Schema.BaseRecord.Attributes.Category.Tag));

            DS.OID resultData = JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            using (JalmeZo.ApplicationServer.ITransaction t = this._AdminSession.TransactionManager.BeginTransactionIfNotExist())
            {
                // No signature objects are created for a multilateral record.
                resultData = _AdminSession.ObjectDataManager.CreateObject(documentID, DocumentOutgoing.Attributes.SendRecords.Tag, sendRecordProps.ToArray());

                if (t != null)
                    t.Commit();
            }

            //На этом этапе объект SendRecord'а уже сохранен в БД
            SendRecordBase sendRecord = new SendRecordBase(resultData, senderUser, documentID, string.Empty, string.Empty, fileOID, null, true, false, categoryOID);

            // The queue entry carries empty recipient strings, no signatures, the multilateral
            // flag set to true and one-party signing set to false, along with the category as
            // passed.
            _Queue.AddToQueue(sendRecord);

            return resultData;
        }

        #endregion Открытые методы
    }
}
