using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.TemplateLibrary.Queue;
using DS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject;


namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Обгортка для роботи з квитанціями
    /// </summary>
    public class AcknowledgementManager : IAcknowledgementManager
    {
        /// <summary>
        /// Дата повідомлення квитанції, яка відправляється
        /// </summary>
        public DS.TPropertyTag AckMsgDateTag { get; set; }

        /// <summary>
        /// msg_id повідомлення квитанції, яка відправляється
        /// </summary>
        public DS.TPropertyTag AckMsgIDTag { get; set; }

        /// <summary>
        /// Описання помилки, яка відправляється в квитанції
        /// </summary>
        public DS.TPropertyTag AckErrorTextTag { get; set; }

        /// <summary>
        /// Код помилки, яка відправляється в квитанції
        /// </summary>
        public DS.TPropertyTag AckErrorCodeTag { get; set; }

        /// <summary>
        /// Імя організації відправника, яка відправляється в квитанції
        /// </summary>
        public DS.TPropertyTag AckOrgNameTag { get; set; }

        /// <summary>
        /// ID організації відправника, яка відправляється в квитанції
        /// </summary>
        public DS.TPropertyTag AckOrgIDTag { get; set; }

        /// <summary>
        /// Дата в квитанції про відмову
        /// </summary>
        public DS.TPropertyTag AckDateRejectedTag { get; set; }

        /// <summary>
        /// Назва тегу номера реєстрації в квитанції про реєстрацію
        /// </summary>
        public DS.TPropertyTag AckRegistrationNumberTag { get; set; }

        /// <summary>
        /// Назва тегу дати реєстрації в квитанції про реєстрацію
        /// </summary>
        public DS.TPropertyTag AckDateRegisteredTag { get; set; }

        /// <summary>
        /// Назва тегу дати отримання в квитанції про отримання
        /// </summary>
        public DS.TPropertyTag AckDateDeliveredTag { get; set; }

        /// <summary>
        /// Назва тегу дати визнання в квитанції про визнання
        /// </summary>
        public DS.TPropertyTag AckDateAcceptedTag { get; set; }

        /// <summary>
        /// Назва тегу дати закриття в квитанції про закриття
        /// </summary>
        public DS.TPropertyTag AckDateClosedTag { get; set; }

        /// <summary>
        /// Категорія для документів квитанции про відправку
        /// </summary>
        public DS.OID AckCategorySentID { get; set; }

        /// <summary>
        /// Категорія для документів квитанции про відмову
        /// </summary>
        public DS.OID AckCategoryRejectedID { get; set; }

        /// <summary>
        /// Категорія для документів квитанции про реєстрацію
        /// </summary>
        public DS.OID AckCategoryRegisteredID { get; set; }

        /// <summary>
        /// Категорія для документів квитанции про закриття
        /// </summary>
        public DS.OID AckCategoryClosedID { get; set; }

        /// <summary>
        /// Категорія для документів квитанции про отримання
        /// </summary>
        public DS.OID AckCategoryDeliveredID { get; set; }

        /// <summary>
        /// Категорія для документів квитанции про визнання
        /// </summary>
        public DS.OID AckCategoryAcceptedID { get; set; }

        /// <summary>
        /// Підрозділ, від якого відправлено
        /// </summary>
        public string FromDepartment { get; set; }

        /// <summary>
        /// Підрозділ, якому відправлено
        /// </summary>
        public string ToDepartment { get; set; }

        /// <summary>
        /// The constructor that takes only obj and trace leaves every sender and recipient field
        /// null. Preparing an outgoing receipt then throws unless DontValidateSEVParameters is set.
        /// </summary>
        private IObjectDataManager _Obj;
        private ITrace _Trace;

        private string _FromOrgID;
        private string _FromOrganization;
        private string _FromSystemID;

        private string _ToOrgID;
        private string _ToOrganization;
        /// <summary>
        /// Категорія яка є базовою для документів
        /// </summary>
        public DS.OID DocumentBaseCategoryID { get; set; }

        /// <summary>
        /// Тег зі списком квиотанцій
        /// </summary>
        public DS.TPropertyTag AcknowledgementsTag { get; set; }

        /// <summary>
        /// Тег на який накладаємо обмеження для msgID
        /// </summary>
        public DS.TPropertyTag TagMsgID { get; set; }

        /// <summary>
        /// Не перевіряти заповненість параметрів відправника та отримувача при формуванні квитанції
        /// </summary>
        public bool DontValidateSEVParameters { get; set; }

        /// <summary>
        /// Застосовувати відповідний стандарт НБУ до квитанцій, що відправляються
        /// </summary>
        public MOREQ_OBTELIX OBTELIXStandartApplier { get; set; }

        /// <summary>
        /// Ініціалізує новий екземпляр класу
        /// </summary>
        /// <param name="obj">Обєкт для роботи з обєктами JalmeZo</param>
        /// <param name="trace">Трейс для запису інофрмації</param>
        public AcknowledgementManager(IObjectDataManager obj, ITrace trace)
        {
            // Only obj is required. A null trace is replaced by a dummy, so _Trace is never null.
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
            _Trace = trace ?? new TraceDummy();
            _Init();
        }

        /// <summary>
        /// Both constructors end here, so every tag and category property starts from the schema
        /// defaults and can be overridden afterwards.
        /// </summary>
        private void _Init()
        {
            AcknowledgementsTag = OutgoingLetterExt.Attributes.Acknowledgements.Tag;
            TagMsgID = IncomingLetterExt.Attributes.msg_id.Tag;
            DocumentBaseCategoryID = OutgoingLetterExt.Category.ID;

            AckCategoryAcceptedID = AcknowledgementAccepted.Category.ID;
            AckCategoryClosedID = AcknowledgementDocumentClosed.Category.ID;
            AckCategoryDeliveredID = AcknowledgementDelivered.Category.ID;
            AckCategoryRegisteredID = AcknowledgementRegistration.Category.ID;
            AckCategoryRejectedID = AcknowledgementRejected.Category.ID;
            AckCategorySentID = AcknowledgementDocumentSent.Category.ID;

            AckDateAcceptedTag = Schema.SEV.Acknowledgement.Attributes.Accepted.Tag;
            AckDateClosedTag = Schema.SEV.Acknowledgement.Attributes.Closed.Tag;
            AckDateDeliveredTag = Schema.SEV.Acknowledgement.Attributes.Delivered.Tag;
            AckDateRegisteredTag = AcknowledgementRegistration.Attributes.Reg_date.Tag;
            AckRegistrationNumberTag = AcknowledgementRegistration.Attributes.Reg_number.Tag;
            AckDateRejectedTag = Schema.SEV.Acknowledgement.Attributes.Rejected.Tag;

            AckOrgNameTag = Schema.SEV.Acknowledgement.Attributes.OrganizationName.Tag;
            AckOrgIDTag = Schema.SEV.Acknowledgement.Attributes.OrganizationID.Tag;
            AckErrorCodeTag = Schema.SEV.Acknowledgement.Attributes.ErrorCode.Tag;
            AckErrorTextTag = Schema.SEV.Acknowledgement.Attributes.ErrorText.Tag;
            AckMsgIDTag = Schema.SEV.Acknowledgement.Attributes.Msg_id.Tag;
            AckMsgDateTag = Schema.SEV.Acknowledgement.Attributes.Msg_Date.Tag;
        }
        
        /// <summary>
        /// Ініціалізувати новий екземпляр класу
        /// </summary>
        /// <param name="obj">Обєкт для роботи з обєктами JalmeZo</param>
        /// <param name="fromOrgID">id организации отправителя</param>
        /// <param name="fromOrganization">имя организации отправителя</param>
        /// <param name="fromSystemID">ид зчитувача с которого отправляется</param>
        /// <param name="toOrgID">id организации получателя</param>
        /// <param name="toOrganization">имя организации получателя</param>
        /// <param name="trace">Трейс для запису інофрмації з роботи</param>
        public AcknowledgementManager(IObjectDataManager obj, string fromOrgID, string fromOrganization, string fromSystemID, string toOrgID, string toOrganization, ITrace trace)
        {
            // The sender and recipient values are stored unchecked. They are validated only when a
            // receipt is prepared.
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
            _FromOrgID = fromOrgID;
            _FromOrganization = fromOrganization;
            _FromSystemID = fromSystemID;
            _ToOrgID = toOrgID;
            _ToOrganization = toOrganization;
            _Trace = trace ?? new TraceDummy();
            _Init();
        }

               #region IAcknowledgementManager members
        /// <summary>
        /// Створює заголовки квитанції
        /// </summary>
        /// <param name="messageID">id сообщения, на которое формируется квитанция</param>
        /// <param name="resultType">Тип квитанції</param>
        /// <returns>Заголовок квитанции</returns>
        private Header _PrepareAcknowledgement(string messageID, Ack_type resultType)
        {
            // All four sender and recipient values are required unless DontValidateSEVParameters
            // is set. With the flag set, empty values pass straight into the header.
            if (string.IsNullOrWhiteSpace(_FromOrgID) || string.IsNullOrWhiteSpace(_FromOrganization) ||
                string.IsNullOrWhiteSpace(_ToOrgID) || string.IsNullOrWhiteSpace(_ToOrganization))
            {
                if (!DontValidateSEVParameters)
                    throw new ArgumentException("_FromOrgID, _FromOrganization, _ToOrgID , _ToOrganization is empty");                
            }
            // Receipts themselves ask for no notifications back, so the two sides never send
            // receipts for receipts.
            Header res = new Header(_FromOrgID, _FromOrganization, _FromSystemID) {msg_acknow = TypeHeader_BaseMsg_acknow.DontSendNotifications};
            // The sender department is checked with IsNullOrEmpty, so a whitespace-only value is
            // still sent. The recipient department is checked with IsNullOrWhiteSpace.
            if (!string.IsNullOrEmpty(FromDepartment))
            {
                res.from_department = FromDepartment;
            }

            Acknowledgement ack = new Acknowledgement();
            res.Acknowledgement = ack;

            ack.ack_type = resultType;
            ack.msg_id = messageID;


            res.to_org_id = _ToOrgID;
            res.to_organization = _ToOrganization;
            if (!string.IsNullOrWhiteSpace(ToDepartment))
            {
                res.to_department = ToDepartment;
            }
            // The OBTELIX standard is applied last, after every header field is set, so it sees the
            // complete header.
            if (OBTELIXStandartApplier != null)
            {
                OBTELIXStandartApplier.ApplyStandart(res);
            }

            return res;
        }

        /// <summary>
        /// Готовит квитанцию процесса создания проекта
        /// </summary>
        /// <param name="document">Проект</param>
        /// <returns>Квитанция по проекту</returns>
        public Header PrepareNPACreated(NPAProject.NPADocument document)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            // A new uppercase GUID serves both as the id in the receipt and as the header's own
            // msg_id. Project receipts therefore refer to themselves, not to an earlier message.
            string messageID = Guid.NewGuid().ToString().ToUpper();
            // Project receipts always go out as Delivered. The project operation then adds the
            // stage-specific content.
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Delivered);
            res.msg_id = messageID;
            var operationsOnProject = new NPAProject.Operations.ProjectOperations();
            operationsOnProject.ApplyCreate(document, res);
            return res;
        }

        /// <summary>
        /// Готовит квитанцию процесса расторжения проекта
        /// </summary>
        /// <param name="document">Проект</param>
        /// <returns>Квитанция по проекту</returns>
        public Header PrepareNPARevoked(NPAProject.NPADocument document, string revokeMessage)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            string messageID = Guid.NewGuid().ToString().ToUpper();
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Delivered);
            res.msg_id = messageID;
            var operationsOnProject = new NPAProject.Operations.ProjectOperations();
            operationsOnProject.ApplyRevoke(document, res, revokeMessage);
            return res;
        }

        /// <summary>
        /// Готовит квитанцию процесса окончания стадии проекта
        /// </summary>
        /// <param name="document">Проект</param>
        /// <returns>Квитанция по проекту</returns>
        public Header PrepareNPAStageClose(NPAProject.NPADocument document, int stage, string stateRegNumber, DateTime stateRegDate)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            string messageID = Guid.NewGuid().ToString().ToUpper();
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Delivered);
            res.msg_id = messageID;
            var operationsOnProject = new NPAProject.Operations.ProjectOperations();
            operationsOnProject.ApplyStageClose(document, res, stage, stateRegNumber, stateRegDate);
            return res;
        }

        /// <summary>
        /// Готовит квитанцию процесса смены срока окончания проекта
        /// </summary>
        /// <param name="document">Проект</param>
        /// <param name="dueDate">Новый срок окончания</param>
        /// <returns>Квитанция по проекту</returns>
        public Header PrepareNPADueDate(NPAProject.NPADocument document, DateTime dueDate)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            string messageID = Guid.NewGuid().ToString().ToUpper();
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Delivered);
            res.msg_id = messageID;
            var operationsOnProject = new NPAProject.Operations.ProjectOperations();
            operationsOnProject.ApplyDueDate(document, res, dueDate);
            return res;
        }

        /// <summary>
        /// Создает квитанцию о регистрации документа
        /// </summary>
        /// <param name="messageID">id сообщения, на которое формируется квитанция</param>
        /// <param name="regDate">Дата регистрации</param>
        /// <param name="regNumber">Регистрационный номер</param>
        /// <returns>Квитанция о регистрации</returns>
        public Header PrepareRegistered(string messageID, DateTime regDate, string regNumber)
        {
            // A registration receipt always carries one successful result, code 0 and text "OK",
            // next to the registration number and date.
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Registered);
            res.Acknowledgement.RegNumber = new RegNumber();
            res.Acknowledgement.RegNumber.regdate = regDate;
            res.Acknowledgement.RegNumber.Value = regNumber;
            AckResult ackres = new AckResult();
            ackres.errortext = "OK";
            ackres.errorcode = 0;
            res.Acknowledgement.AckResult = new AckResult[] { ackres };
            return res;
        }
        
        /// <summary>
        /// Создает квитанцию об отказе в регистрации документа
        /// </summary>
        /// <param name="messageID">id сообщения, на которое формируется квитанция</param>
        /// <param name="rejectComment">Комментарий отказа в регистрации</param>
        /// <returns>Квитанция о отказе в регистрации</returns>
        public Header PrepareRejected(string messageID, string rejectComment)
        {
            // A rejection uses error code 0 as well. The reason is carried only in the error text.
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Rejected);           
            AckResult ackres = new AckResult();
            ackres.errortext = rejectComment;
            ackres.errorcode = 0;
            res.Acknowledgement.AckResult = new AckResult[] { ackres };
            return res;
        }

        /// <summary>
        /// Создает квитанцию о доставке документа
        /// </summary>
        /// <param name="messageID">id сообщения, на которое формируется квитанция</param>
        /// <returns>Квитанция о доставке</returns>
        public Header PrepareDelivered(string messageID)
        {
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Delivered);
            AckResult ackres = new AckResult();
            ackres.errortext = "OK";
            ackres.errorcode = 0;
            res.Acknowledgement.AckResult = new AckResult[] { ackres };
            return res;
        }

        /// <summary>
        /// Создает квитанцию о приемке документа
        /// </summary>
        /// <param name="messageID">id сообщения, на которое формируется квитанция</param>
        /// <returns>Квитанция о приемке</returns>
        public Header PrepareAccepted(string messageID)
        {
            Header res = _PrepareAcknowledgement(messageID, Ack_type.Accepted);
            AckResult ackres = new AckResult();
            ackres.errortext = "OK";
            ackres.errorcode = 0;
            res.Acknowledgement.AckResult = new AckResult[] { ackres };
            return res;
        }

        /// <summary>
        /// Находит запись квитанции по msgID и выставляет ей необходимые свойства
        /// </summary>
        /// <param name="msg">Квитанция содержащая msgID документа.</param>
        public void CreateAcknowledgementInDocument(Header msg)
        {
            // The message must carry a receipt with a msg_id. Otherwise an exception is thrown,
            // because the lookup needs that id.
            if (msg == null)
                throw new ArgumentNullException("msg");
            var ack = msg.Acknowledgement;
            if (ack == null)
                throw new ArgumentNullException("msg.Acknowledgement==null", "msg");
            if(ack.msg_id == null)
                throw new ArgumentException("ack.msg_id == null", "msg");
            // The finder gets this manager's tags and category, so changes made through these
            // properties apply to the lookup as well.
            var finder = new AcknowledgementDocumentFinder(_Obj, _Trace) { AcknowledgementsTag = this.AcknowledgementsTag, DocumentBaseCategoryID = this.DocumentBaseCategoryID, TagMsgID = this.TagMsgID };
            DS.OID ackID;
            // Only the record id is used. The document id that is returned is ignored.
            finder.FindDocument(ack.msg_id, out ackID);
            // An unknown msg_id, or a match whose parent is not a document, is logged and skipped,
            // not thrown, so the receipt is dropped.
            if (ackID.IsEmptyOrUnspecified())
            {
                _Trace.Error("запис не знайдено ack.msg_id={0}", ack.msg_id);
                return;
            }
            _UpdateRecord(msg, ackID);       
            _Trace.Verbose("запис {0} оновлено ack.msg_id={1} ack.ack_type={2}" , ackID.ToStringRepresentation(), ack.msg_id, ack.ack_type);
            
        }

        /// <summary>
        /// Records one incoming receipt on an existing acknowledgement record. The category changes
        /// only if the order check allows it, and all properties are written in a single
        /// SetProperties call at the end.
        /// </summary>
        private void _UpdateRecord(Header document, DS.OID recordID)
        {
            var currentCatID = _Obj.CategoriesManager.GetObjectCategory(recordID);
            var props = new List<DS.ObjectProperty>();
            var ack = document.Acknowledgement;
            DS.OID categoryID = OID.Unspecified;
            string actionStringResource = null;
            string orgName = string.Empty;
            // A default tag has Id 0, so no date is written unless a case sets one. Registered
            // sets none, because it writes its own registration date from RegNumber.
            DS.TPropertyTag dateTag = new DS.TPropertyTag();
            switch(ack.ack_type)
            { 
                case Ack_type.Accepted: 
                    categoryID = AckCategoryAcceptedID;
                    dateTag = AckDateAcceptedTag;
                    actionStringResource = Resources.AckAccepted;
                    break;
                case Ack_type.Closed:
                    categoryID = AckCategoryClosedID;
                    actionStringResource = Resources.AckClosed;
                    dateTag = AckDateClosedTag;
                    break;
                case Ack_type.Delivered:
                    categoryID = AckCategoryDeliveredID;
                    actionStringResource = Resources.AckDelivered;
                    dateTag = AckDateDeliveredTag;
                    break;
                case Ack_type.Registered:
                    categoryID = AckCategoryRegisteredID;
                    actionStringResource = Resources.AckRegistered;
                    if (ack.RegNumber != null)
                    {
                        if (!string.IsNullOrWhiteSpace(ack.RegNumber.Value))
                        {
                            props.Add(ObjectPropertyBuilder.Create(ack.RegNumber.Value,
                                AckRegistrationNumberTag));
                        }
                        // The registration date is written whenever RegNumber is present, even
                        // when the number itself is blank.
                        props.Add(ObjectPropertyBuilder.Create(ack.RegNumber.regdate,
                            AckDateRegisteredTag));     
                    }
                    break;
                case Ack_type.Rejected:
                    categoryID = AckCategoryRejectedID;
                    actionStringResource = Resources.AckRejected;
                    dateTag = AckDateRejectedTag;
                    break;
                // Receipt types not listed here, such as Sent, leave the record untouched.
                default: return;
            }
            // If the order check refuses the move, Unspecified comes back. The category and
            // display name stay as they are, but the error fields, organization name and dates
            // below are still written.
            categoryID = _CheckCategoryOrder(currentCatID, categoryID);
            if (!categoryID.IsEmptyOrUnspecified())
            {
                props.Add(ObjectPropertyBuilder.Create(categoryID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            }
            else
            {
                // Clearing the resource keeps the display name in step with the category that
                // actually stays on the record.
                actionStringResource = null;
            }
            //отримання імені організації
            var qvalsP = _Obj.GetProperties(recordID, new[] { AckOrgNameTag });
            if (qvalsP == null)
                throw new ObjectNotExists(recordID.ToStringRepresentation());
            // When the tag is absent from the record, the first returned property carries another
            // tag. That is why the tag is compared and not just the result checked for null.
            if(qvalsP[0].PropertyTag.IsEquals(AckOrgNameTag))
            {
                orgName = qvalsP[0].Value.GetstrVal();
            }
            else if(!string.IsNullOrWhiteSpace(document.from_organization))
            {
                    props.Add(ObjectPropertyBuilder.Create(document.from_organization,
                                                           AckOrgNameTag));
                    orgName = document.from_organization;
            }
            // Only the first AckResult is read. A null or empty array writes no error fields.
            if (ack.AckResult != null && ack.AckResult.Length != 0 && ack.AckResult[0] != null)
            {
               var errorCode =  ack.AckResult[0].errorcode;
               var er = ack.AckResult[0].errortext;
               // Code 0 means success, so it is not stored. An error code already on the record
               // stays as it is.
               if(errorCode != 0)
               {
                   props.Add(ObjectPropertyBuilder.Create(errorCode, AckErrorCodeTag));
               }
               // "OK" is checked in both Latin and Cyrillic letters, because either spelling marks
               // success and should not be stored as error text.
               if(!string.IsNullOrWhiteSpace(er) && er!= "OK" && er != "ОК")
               {
                   props.Add(ObjectPropertyBuilder.Create(er, AckErrorTextTag));
               }
            }
            if (dateTag.Id != 0)
            {
                props.Add(ObjectPropertyBuilder.Create(document.time, dateTag));
            }
            if (actionStringResource != null)
            {
                // The resource is a format string whose {0} placeholder takes the organization
                // name. An empty name yields the text with nothing in that place.
                var displayName = string.Format(actionStringResource, orgName);
                props.Add(ObjectPropertyBuilder.Create(displayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
            }
            _Obj.SetProperties(recordID, props.ToArray());
        }

        /// <summary>
        /// Status may only move forward. Sent and Delivered can go to any target. Rejected and
        /// Closed are final, so they return Unspecified. Accepted cannot fall back to Delivered.
        /// Registered can only go on to Closed. For example, current Registered with target
        /// Accepted gives Unspecified, and the caller then keeps the category as it is.
        /// </summary>
        private DS.OID _CheckCategoryOrder(DS.OID currentCatID, DS.OID destCatID)
        {
            var newCatID = destCatID;
            // A record that is only Sent or Delivered can move to any target, including Delivered
            // again.
            if (currentCatID.IsEquals(AckCategorySentID) || currentCatID.IsEquals(AckCategoryDeliveredID))
            {
                return newCatID;
            }
            // Rejected and Closed are final states, so no receipt changes them.
            if (currentCatID.IsEquals(AckCategoryRejectedID) || currentCatID.IsEquals(AckCategoryClosedID))
            {
                return OID.Unspecified;
            }
            // Accepted followed by Delivered would be a step back. Accepted to Registered,
            // Rejected or Closed still passes to the final return.
            if (currentCatID.IsEquals(AckCategoryAcceptedID) && destCatID.IsEquals(AckCategoryDeliveredID))
            {
                return OID.Unspecified;
            }
            // Registered records accept only a Closed receipt as the next category. A later
            // Delivered or Accepted receipt for the same message leaves the category unchanged.
            if (currentCatID.IsEquals(AckCategoryRegisteredID) && !destCatID.IsEquals(AckCategoryClosedID))
            {
                return OID.Unspecified;
            }
            return newCatID;
        }

        /// <summary>
        /// Створення квитанції про відправку документа
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="queueRecordID">Повідомлення яке відправлено. Квитанція не буде створено для цього запису, однак буде виконане оновлення</param>
        public void ApplyAcknowledgementDocumentSent(Header document, DS.OID queueRecordID)
        {
            // The sent queue record is updated in place rather than creating a new child record.
            // The same properties are used as for a new Sent receipt.
            DS.ObjectProperty[] props = _GetPropsForAcknowledgementDocumentSent(document);
            _Obj.SetProperties(queueRecordID, props);
            //видалимо цифровий підпис правильно відправленого документа
            _Obj.DeleteProperties(new[] { queueRecordID},
                new[] { new[] { AcknowledgementDocumentAddedToQueue.Attributes.DigitalSignatureUser.Tag } });
        }

        /// <summary>
        /// Створення квитанції про відправку документа
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="documentID">Документ у який зсилається квитанція, яка буде створено</param>
        /// <returns>Повертає ID квитанції</returns>
        public DS.OID CreateAcknowledgementDocumentSent(Header document, DS.OID documentID)
        {
            // Creates the Sent receipt as a child of the document, in the acknowledgements
            // container.
            DS.ObjectProperty[] props = _GetPropsForAcknowledgementDocumentSent(document);
            return _Obj.CreateObject(documentID, AcknowledgementsTag, props);
        }

        /// <summary>
        /// The category is always Sent. The recipient fields and msg_id are added only when they
        /// are non-blank. The record is marked as read, so a new outgoing receipt does not appear
        /// as unread.
        /// </summary>
        private DS.ObjectProperty[] _GetPropsForAcknowledgementDocumentSent(Header document)
        {
            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();
            var orgName = string.Empty;
            props.Add(ObjectPropertyBuilder.Create(AckCategorySentID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            if (!string.IsNullOrWhiteSpace(document.to_org_id))
            {
                props.Add(ObjectPropertyBuilder.Create(document.to_org_id, AckOrgIDTag));
            }
            if (!string.IsNullOrWhiteSpace(document.to_organization))
            {
                props.Add(ObjectPropertyBuilder.Create(document.to_organization, AckOrgNameTag));
                orgName = document.to_organization;
            }
            if (!string.IsNullOrWhiteSpace(document.msg_id))
            {
                props.Add(ObjectPropertyBuilder.Create(document.msg_id, AckMsgIDTag));
            }
            props.Add(ObjectPropertyBuilder.Create(document.time, AckMsgDateTag));
            // If the recipient organization is blank, the display text is formatted with an empty
            // name.
            var displayName = string.Format(Resources.AckSentTo, orgName);
            props.Add(ObjectPropertyBuilder.Create(displayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
            {
                var prop = new DS.ObjectProperty();
                prop.PropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded;
                prop.Value.SetbVal(true);
                props.Add(prop);
            }
            return props.ToArray();
        }

        /// <summary>
        /// Створення квитанції про відправку документа, що є помилковою
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="documentID">Документ у який зсилається квитанція, яка буде створено</param>
        /// <param name="errorText">Текст помилки</param>
        /// <returns>Повертає ID квитанції</returns>
        public DS.OID CreateNotAcknowledgementDocumentSent(Header document, DS.OID documentID, string errorText)
        {
            DS.ObjectProperty[] props = _GetPropsForNotAcknowledgementDocumentSent(document, errorText);
            return _Obj.CreateObject(documentID, AcknowledgementsTag, props);
        }

        /// <summary>
        /// Оновлення квитанції про помилковість відправленого документа
        /// </summary>
        /// <param name="recordDisplayNameToApply">Текст, що буде виведено у назві об"єкту</param>
        /// <param name="recordID">Запис у якому знаходиться квитанція.</param>
        /// <param name="errorText">Текст помилки</param>
        public void ApplyErrorAcknowledgement(string recordDisplayNameToApply, DS.OID recordID, string errorText)
        {   
            // A failed send is shown as Rejected and marked as read. The given display name
            // replaces the existing one as it is.
            var readedProp = new DS.ObjectProperty { PropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded };
            readedProp.Value.SetbVal(true);
            var props = new List<DS.ObjectProperty> { ObjectPropertyBuilder.Create(AckCategoryRejectedID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID), 
                ObjectPropertyBuilder.Create(errorText, AckErrorTextTag), 
                ObjectPropertyBuilder.Create(recordDisplayNameToApply, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                readedProp };
            _Obj.SetProperties(recordID, props.ToArray());
        }

        /// <summary>
        /// Same layout as the Sent receipt, but with the Rejected category and display text. The
        /// error text is added only when it is not empty.
        /// </summary>
        private DS.ObjectProperty[] _GetPropsForNotAcknowledgementDocumentSent(Header document, string errorText)
        {
            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();
            var orgName = string.Empty;
            props.Add(ObjectPropertyBuilder.Create(AckCategoryRejectedID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            if (!string.IsNullOrWhiteSpace(document.to_org_id))
            {
                props.Add(ObjectPropertyBuilder.Create(document.to_org_id, AckOrgIDTag));
            }
            if (!string.IsNullOrWhiteSpace(document.to_organization))
            {
                props.Add(ObjectPropertyBuilder.Create(document.to_organization, AckOrgNameTag));
                orgName = document.to_organization;
            }
            if (!string.IsNullOrWhiteSpace(document.msg_id))
            {
                props.Add(ObjectPropertyBuilder.Create(document.msg_id, AckMsgIDTag));
            }
            props.Add(ObjectPropertyBuilder.Create(document.time, AckMsgDateTag));
            var displayName = string.Format(Resources.AckRejected, orgName);
            props.Add(ObjectPropertyBuilder.Create(displayName,
                                                   Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.
                                                       PropertyTags.DisplayName));
            {
                var readedProp = new DS.ObjectProperty
                                     {PropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded};
                readedProp.Value.SetbVal(true);
                props.Add(readedProp);
            }
            if (!string.IsNullOrEmpty(errorText))
            {
                props.Add(ObjectPropertyBuilder.Create(errorText, AckErrorTextTag));
            }
            return props.ToArray();
        }
        #endregion
    }
}
