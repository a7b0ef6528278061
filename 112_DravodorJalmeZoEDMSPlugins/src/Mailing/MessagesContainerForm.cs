/*
 * Extends the mailing inplace form of a messaging object with two extra new-mail actions: one
 * builds a mail carrying the record exported as XML, the other asks the digital signature form for
 * a mail with signed files. MessagesContainerFormInfo registers the form as an override of the
 * base mailing form and publishes the base actions plus these two. InitializeActionsButtons adds
 * each new action under the new-mail action only when the object's category, or the default
 * signature provider's settings, allow it. ActionPerform dispatches both actions by name. The
 * provider settings are read lazily from the session into two nullable caches, which
 * ActivateRoutine clears. The XML path sets a flag that OnNewMailCreated forwards to
 * MailMessageContentBuilder, then exports the XML to a temp file and attaches it to the new mail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DigitalSignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using ObjectSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.DigitalSignature.Plugin;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML;

using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer;
using Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

using Action = Dravodor.FUIS.Action;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;


namespace Dravodor.JalmeZo.EDMS.Plugins.Mailing
{
    /// <summary>
    /// Форма для создания писем и ответов
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class MessagesContainerForm : Messaging.Plugin.MessagesContainer.MailingContainer.InplaceForm
    {
        /// <summary>
        /// Название действия создания сообщения с XML-файлом.
        /// </summary>
        public static string ActionNewMailWithXMLName = "MessagesContainerForm._ActionNewMailWithXML";

        /// <summary>
        /// Название действия отправки сообщения с подписями.
        /// </summary>
        public static string ActionNewMailWithSignedFilesName = "MessagesContainerForm._ActionNewMailWithSignedFiles";

        /// <summary>
        /// Cached provider setting for storing a signature in a separate file. Null means not yet
        /// loaded, so the next read of _AllowedDetachedFileSignature makes
        /// _LoadDigitalSignatureProps query the session.
        /// </summary>
        Nullable<bool> __AllowedDetachedFileSignature;
        /// <summary>
        /// Cached provider setting for storing the signed file as a single package. It follows the
        /// same null-means-unloaded rule as the field above, and both are loaded by the same call.
        /// </summary>
        Nullable<bool> __AllowedSingleFileSignature;


        /// <summary>
        /// Designer container, created in InitializeComponent and released in Dispose when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Read by OnNewMailCreated. It is false at all other times because the try/finally that
        /// sets it always clears it.
        /// </summary>
        private bool _CreateMessageWithXml;

        #region ctors
        public MessagesContainerForm()
        {
            // InitializeComponent only creates the components container and sets font-based
            // scaling.
            InitializeComponent();
        }
        #endregion

        protected override string FormUniqueName
        {
            get
            {
                // Returns the info class's UniqueName, which is the full type name of this form,
                // so the form and its registration share one identifier.
                return MessagesContainerFormInfo.UniqueName;
            }
        }

        /// <summary>
        /// Активация контейнера с сообщением
        /// </summary>
        protected override void ActivateRoutine()
        {
            #region кеширование наличия подписей
            // Clearing both caches before base activation makes the next read of either signature
            // flag query the session again, so each activation starts without stale provider
            // settings.
            this.__AllowedSingleFileSignature = null;
            this.__AllowedDetachedFileSignature = null;

            #endregion

            #region базовое поведение контейнера сообщения
            base.ActivateRoutine();
            #endregion
        }

        /// <summary>
        /// Виртуальность формы дополнений не работает
        /// </summary>
        public override bool VirtualityEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Задание вложения при создании нового письма в форме дополнений к письму
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNewMailCreated(Messaging.Plugin.MailingContainer.NewMailEventArgs e)
        {
            // The base handler runs first and may set e.Cancel. A cancelled creation gets no extra
            // content.
            base.OnNewMailCreated (e);
            if (e.Cancel)
            {
                return;
            }

            // The builder works on the current object. The _CreateMessageWithXml flag passed on
            // the next line is true only when the new mail comes from the XML action.
            MailMessageContentBuilder builder = new MailMessageContentBuilder(this.ObjectHolder);

            builder.AddContentAndAdviceOnEvents(e, _CreateMessageWithXml);
        }

        /// <summary>
        /// Обновление состояния кнопок действий
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            #region базовое поведение
            // The base sets up the buttons first, so the visibility changes below override
            // whatever it decided for these three actions.
            base.UpdateActionsButtons();
            #endregion

            #region проскрытие некоторых действий
            // Each lookup can return null, either because there is no action manager or because
            // there is no such action, so each hide is guarded. This form hides forced receive,
            // reply-to-all and forward.
            IAction forceReceiveMailAction = _FindActionByName(BaseMessagingContainer.ActionForceRecieveMailName);
            if (forceReceiveMailAction != null)
            {
                forceReceiveMailAction.Visible = false;
            }

            IAction replyAsSuprAction = _FindActionByName(ActionNames.ReplyToAll);
            if (replyAsSuprAction != null)
            {
                replyAsSuprAction.Visible = false;
            }

            IAction forwardAction = _FindActionByName(ActionNames.Forward);
            if (forwardAction != null)
            {
                forwardAction.Visible = false;
            }
            #endregion
        }

        /// <summary>
        /// Найти действие по его идентификтору.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        IAction _FindActionByName(string name)
        {
            // Before the action manager exists there is nothing to search, so callers get null and
            // skip their action.
            if (this._ActionManager == null)
            {
                return null;
            }

            return this._ActionManager.FindAction(name);
        }

        /// <summary>
        /// Найти FUIS действие по его идентификтору.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        Action _FindFUISActionByName(string name)
        {
            // Uses the same guard as _FindActionByName, but returns the FUIS Action object that
            // AddToChildActionsNewMailAction needs.
            if (this._ActionManager == null)
            {
                return null;
            }

            return this._ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Инициализация дополнительных меню 
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            #region базовое поведение
            base.InitializeActionsButtons();
            #endregion

            #region действие "Отправить с файлами"
            // The XML action is offered only for objects whose category is, or inherits from, the
            // SEV send-document-as-XML-by-mail category.
            if (this.ObjectHolder.Category.IsOrInheritedFrom(ExternalModules.EDMS.Schema.SEV.SendDocumentAsXMLByMail.Category.ID))
            {
                Action act = _FindFUISActionByName(ActionNewMailWithXMLName);

                if (act != null)
                {
                    this.AddToChildActionsNewMailAction(act);
                }
            }
            #endregion

            #region действие "Сообщение с подписанными файлами"
            // Reading _AllowedSingleFileSignature triggers _LoadDigitalSignatureProps. Because of
            // the ||, the detached flag is read only when single-package storage is off. For
            // example, single-package true gives true immediately, and the signed-files action is
            // added.
            if (this._AllowedSingleFileSignature || this._AllowedDetachedFileSignature)
            {
                Action act = this._FindFUISActionByName(ActionNewMailWithSignedFilesName);

                if (act != null)
                {
                    this.AddToChildActionsNewMailAction(act);
                }
            }
            #endregion
        }

        /// <summary>
        /// Подсчет данных о характере использования цифровых подписей
        /// </summary>
        private void _LoadDigitalSignatureProps()
        {
            // The queries run only while either cache is null. Once both hold a value, later reads
            // return the cached values without touching the session.
            if (!this.__AllowedDetachedFileSignature.HasValue || !this.__AllowedSingleFileSignature.HasValue)
            {
                // With no object holder nothing is loaded and the caches stay null. Both flags
                // then read as false until a later call succeeds.
                if (this.ObjectHolder != null)
                {
                    // The first query reads the DefaultProvider property of the providers
                    // dictionary object. The returned array is indexed first by object, then by
                    // requested tag.
                    IPropertyValueHolder[][] result = this.Session.GetObjectsProperties
                        (
                            new DS.OID[] { DigitalSignatureSchema.Objects.ProvidersDictionary },
                            new DS.TPropertyTag[] { DigitalSignatureSchema.PropertyTags.DefaultProvider }
                        );

                    // A null or empty result leaves the caches null, so the load is retried on the
                    // next flag read.
                    if (result != null && result.Length > 0 && result[0] != null)
                    {
                        if (result[0][0].Exists)
                        {
                            // The default provider's OID drives the second query, which asks for
                            // two tags in a fixed order: index 0 is single-package storage and
                            // index 1 is separate-file storage.
                            DS.OID dispenserId = result[0][0].Property.GetoidVal();
                            result = this.Session.GetObjectsProperties
                                (
                                    new DS.OID[] { dispenserId },
                                    new DS.TPropertyTag[]
                                    {
                                        DigitalSignatureSchema.PropertyTags.StoreSignedFileAsSinglePackage,
                                        DigitalSignatureSchema.PropertyTags.StoreFileSignatureInSeparateFile
                                    }
                                );

                            // Each flag defaults to false and takes the provider's boolean only
                            // when that property exists. For example, if only
                            // StoreFileSignatureInSeparateFile is present and true, single = false
                            // and detached = true.
                            this.__AllowedSingleFileSignature = false;
                            if (result[0][0].Exists)
                            {
                                this.__AllowedSingleFileSignature = result[0][0].Property.GetbVal();
                            }

                            this.__AllowedDetachedFileSignature = false;
                            if (result[0][1].Exists)
                            {
                                this.__AllowedDetachedFileSignature = result[0][1].Property.GetbVal();
                            }
                        }
                        else
                        {
                            // No default provider means neither signing mode is available. Setting
                            // both flags to false, rather than leaving them null, stops further
                            // queries until ActivateRoutine clears them.
                            this.__AllowedSingleFileSignature = false;
                            this.__AllowedDetachedFileSignature = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// признак включения подписи
        /// </summary>
        bool _AllowedDetachedFileSignature
        {
            get
            {
                // Loads the settings on demand. A value still null after loading (no object
                // holder, or an empty query result) is reported as false.
                this._LoadDigitalSignatureProps();
                if (!this.__AllowedDetachedFileSignature.HasValue)
                {
                    return false;
                }

                return this.__AllowedDetachedFileSignature.Value;
            }
        }

        /// <summary>
        /// Признак разрешены ли одиночные подписи
        /// </summary>
        bool _AllowedSingleFileSignature
        {
            get
            {
                // Uses the same lazy load. An unloaded value reads as false, so the signed-files
                // action stays hidden when the settings cannot be read.
                this._LoadDigitalSignatureProps();
                
                if (!this.__AllowedSingleFileSignature.HasValue)
                {
                    return false;
                }

                return this.__AllowedSingleFileSignature.Value;
            }
        }

        /// <summary>
        /// Создание нового письма в котором есть файлы последней версии с последней подписью
        /// </summary>
        void _ActionNewMailWithSignedFiles_Perform()
        {
            DS.OID newId = OID.Unspecified;

            BasePropertiesControl toolsControl;

            // The signed-files work is delegated to the digital signature inplace form hosted in
            // the same container. Without that form the user gets a warning and nothing is
            // created.
            IDigitalSignatureInplaceForm signatureForm = this._GetDigitalSignatureForm(this.ViewSite, out toolsControl);
            if (signatureForm == null)
            {
                MessageBox.Show(this.Parent, Resources.DigitalSignatureFormNotFound, Resources.CreateMessageWithSignedFiles, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The signature form builds the new message from the current object's id and
                // returns the new object's id. That object is then opened as a modal window
                // centred on its parent.
                newId = signatureForm.CreateNewMessageWithSignedFiles(this.ObjectHolder.Id);

                using (new SystemWaitCursor())
                {
                    // The opened window is disposed when the modal dialog closes.
                    using (IWindowForm form = this.FormManager.OpenForm(this.ObjectHolder.Session, null, newId, this, false))
                    {
                        form.Form.StartPosition = FormStartPosition.CenterParent;
                        form.ShowModal();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from creating the message or opening its window is shown in an
                // error dialog, with the session-aware message and the full exception text,
                // instead of propagating.
                ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(ex, this.ObjectHolder.Session), ex.ToString(), Resources.CreateMessageWithSignedFiles);
            }
        }

        /// <summary>
        /// Вкладывание файлов подписей, как отдельные объекты
        /// </summary>
        void _AttachDigitalSignaturesSeparate()
        {
            // ExtractSignatures later writes signature files into this folder, and every file
            // found in it afterwards becomes an attachment.
            string tempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "ECP");

            BasePropertiesControl toolsControl;

            IDigitalSignatureInplaceForm signatureForm = this._GetDigitalSignatureForm(this.ViewSite, out toolsControl);
            if (signatureForm == null)
            {
                MessageBox.Show(this.Parent, Resources.DigitalSignatureFormNotFound, Resources.CreateMessageWithSignedFiles, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (new SystemWaitCursor())
            {
                // Attachments are added to the mail returned by NewMailObject. With no new mail
                // there is nothing to fill, so the method returns.
                IObjectHolder mail = this.NewMailObject;
                if (mail == null) return;

                // Source attachments come from the current object's message attachments property.
                // Its Attribute is reused to create matching attachments on the new mail.
                IObjectPropertyHolder attachmentsProp = this.ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS];

                using (IObjectContainer attachments = attachmentsProp.OpenChildrenObjectsContainer())
                {
                    attachments.ReSetFetchedAttributes
                        (
                        Attachment.PR_ATTACH_HIDDEN,
                        Attachment.PR_RENDERING_POSITION,
                        Attachment.PR_ATTACH_CONTENT_ID);

                    IObjectHolder[] atts = attachments.QueryObjects(0, false);

                    List<DS.OID> attachmentSigns = new List<DS.OID>();
                    ICategoryDescriptionHolder signatureCategoryDescr = null;

                    for (int i = 0; i < atts.Length; ++i)
                    {
                        IObjectHolder attachment = atts[i];

                        // The category of the first attachment is kept and later used for every
                        // attachment made from an extracted signature file.
                        if (signatureCategoryDescr == null)
                        {
                            signatureCategoryDescr = attachment.Category;
                        }

                        IObjectPropertyHolder digitalSignatureProp = attachment[DigitalSignatureSchema.PropertyTags.ObjectDigitalSignatures];

                        // A signed attachment contributes only its signature OIDs and is not
                        // itself copied. An unsigned one is copied to the mail at once, without
                        // the tags in _ExludeAttachTags. For example, three attachments where one
                        // carries two signatures give two copied attachments and two OIDs to
                        // extract.
                        if (digitalSignatureProp != null && digitalSignatureProp.Exists)
                        {
                            attachmentSigns.AddRange(digitalSignatureProp.OIDs);
                        }
                        else
                        {
                            using (IObjectHolder newAttachment = mail.CreateObject(attachmentsProp.Attribute, attachment.Category))
                            {
                                attachment.PartialCopyTo(newAttachment, BaseMailMessageHelper._ExludeAttachTags);
                                newAttachment.SaveChanges();
                            }
                        }
                    }

                    if (attachmentSigns.Count > 0)
                    {
                        // All collected signatures are extracted in one call. Every file then in
                        // the temp folder becomes its own attachment.
                        signatureForm.ExtractSignatures(attachmentSigns.ToArray(), tempFolder, false);
                        string[] files = Directory.GetFiles(tempFolder);

                        if (files != null && files.Length != 0)
                        {
                            foreach(string file in files)
                            {
                                // Each new attachment gets the file's bytes as its binary data and
                                // the file's name as long name, short name and display name. It is
                                // marked as attached by value and gets the extension from the
                                // name.
                                using (IObjectHolder newAttachment = mail.CreateObject(attachmentsProp.Attribute, signatureCategoryDescr))
                                {
                                    using (Stream stream = newAttachment[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                                    {
                                        using (FileStream fStream = File.OpenRead(file))
                                        {
                                            StreamCopy.Copy(fStream, stream);
                                        }
                                    }

                                    // Path.GetFileName strips the folder part. For example, a file
                                    // at <temp>\doc.sig gives the name "doc.sig" and the extension
                                    // ".sig".
                                    string fileName = Path.GetFileName(file);

                                    newAttachment[Attachment.PR_ATTACH_LONG_FILENAME].StringValue = fileName;

                                    newAttachment[Attachment.PR_ATTACH_FILENAME].StringValue = fileName;

                                    newAttachment[ObjectSchema.PropertyTags.DisplayName].StringValue = fileName;

                                    newAttachment[Attachment.PR_ATTACH_METHOD].IntValue = (int)Messaging.MailMessageAdapting.AttachMethod.ByValue;

                                    newAttachment[Attachment.PR_ATTACH_EXTENSION].StringValue = Path.GetExtension(fileName);

                                    newAttachment.SaveChanges();
                                }

                            }
                        }
                    }
                }
            }
        }

        private IDigitalSignatureInplaceForm _GetDigitalSignatureForm(IViewSite viewSite, out BasePropertiesControl basePropControl)
        {
            IDigitalSignatureInplaceForm signatureForm = null;
            basePropControl = null;

            // The signature form is found in this form's container by its full type name string.
            // When no such view exists, null is returned. The out control is always null on
            // return.
            IInplaceFormView formView = this.InplaceFormCollectionContainer.GetFormView("Dravodor.JalmeZo.DigitalSignature.Plugin.DigitalSignatureInplaceForm");

            if (formView != null)
            {
                // The cast throws InvalidCastException if the view's form does not implement
                // IDigitalSignatureInplaceForm.
                signatureForm = (IDigitalSignatureInplaceForm)formView.InplaceForm;
            }

            return signatureForm;
        }

        /// <summary>
        /// Вкладывание файлов подписей, как связанных атрибутов
        /// </summary>
        void _AttachDigitalSignatures()
        {
            using (new SystemWaitCursor())
            {
                IObjectHolder mail = this.NewMailObject;
                if (mail == null) return;

                IObjectPropertyHolder attachmentsProp = this.ObjectHolder[Message.PR_MESSAGE_ATTACHMENTS];

                using (IObjectContainer attachments = attachmentsProp.OpenChildrenObjectsContainer())
                {
                    attachments.ReSetFetchedAttributes
                        (
                        Attachment.PR_ATTACH_HIDDEN,
                        Attachment.PR_RENDERING_POSITION,
                        Attachment.PR_ATTACH_CONTENT_ID);

                    IObjectHolder[] atts = attachments.QueryObjects(0, false);

                    // Each source attachment produces at most one attachment on the new mail: the
                    // signature content if it has a single-file signature, otherwise a copy of the
                    // attachment.
                    for (int i = 0; i < atts.Length; ++i)
                    {
                        IObjectHolder attachment = atts[i];

                        DS.OID attachSignId = OID.Unspecified;

                        IObjectPropertyHolder digitalSignatureProp = attachment[DigitalSignatureSchema.PropertyTags.ObjectDigitalSignatures];

                        if (digitalSignatureProp != null && digitalSignatureProp.Exists)
                        {
                            using (IObjectContainer signatures = digitalSignatureProp.OpenChildrenObjectsContainer())
                            {
                                signatures.ReSetFetchedAttributes(ObjectSchema.PropertyTags.ObjectCategoryOID);
                                IObjectHolder[] signs = signatures.QueryObjects(0, false);
                                // When several signatures are single-file signatures, the last one
                                // in query order wins, because attachSignId is overwritten on each
                                // match.
                                for (int s = 0; s < signs.Length; ++s)
                                {
                                    if (DS.OIDExtensions.IsEquals(signs[s].CategoryId, DigitalSignatureSchema.Categories.SingleFileObjectDigitialSignature))
                                    {
                                        attachSignId = signs[s].Id;
                                    }
                                }
                            }
                        }

                        // No single-file signature (no signatures at all, or only other kinds)
                        // means the attachment is copied without the tags in _ExludeAttachTags.
                        if (DS.OIDExtensions.IsEmptyOrUnspecified(attachSignId))
                        {
                            using (IObjectHolder newAttachment = mail.CreateObject(attachmentsProp.Attribute, attachment.Category))
                            {
                                attachment.PartialCopyTo(newAttachment, BaseMailMessageHelper._ExludeAttachTags);
                                newAttachment.SaveChanges();
                            }
                        }
                        else
                        {
                            // The signature object supplies both the file name and the data. If
                            // either property is missing, the source attachment is skipped
                            // entirely and the mail gets neither the signature nor the original.
                            using (IObjectHolder attachSign = this.Session.OpenObject(attachSignId))
                            {
                                IObjectPropertyHolder attachSignFileNameProp = attachSign[Attachment.PR_ATTACH_LONG_FILENAME];
                                if (attachSignFileNameProp != null && attachSignFileNameProp.Exists)
                                {
                                    string fileName = attachSignFileNameProp.StringValue;
                                    IObjectPropertyHolder attachSignProp = attachSign[DigitalSignatureSchema.DigitalSignature.Attributes.Signature.Tag];
                                    if (attachSignProp != null && attachSignProp.Exists)
                                    {
                                        using (Stream srcStream = attachSignProp.OpenStream(BinaryStreamAccessMode.Read, false))
                                        {
                                            // The new attachment uses the original attachment's
                                            // category but carries the signature's stream and file
                                            // name. It gets the same name, method and extension
                                            // settings as in the separate-files variant.
                                            using (IObjectHolder newAttachment = mail.CreateObject(attachmentsProp.Attribute, attachment.Category))
                                            {
                                                using (Stream destStream = newAttachment[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                                                {
                                                    StreamCopy.Copy(srcStream, destStream);
                                                }

                                                newAttachment[Attachment.PR_ATTACH_LONG_FILENAME].StringValue = fileName;
                                                newAttachment[Attachment.PR_ATTACH_FILENAME].StringValue = fileName;

                                                newAttachment[ObjectSchema.PropertyTags.DisplayName].StringValue = fileName;

                                                newAttachment[Attachment.PR_ATTACH_METHOD].IntValue = (int)Messaging.MailMessageAdapting.AttachMethod.ByValue;

                                                newAttachment[Attachment.PR_ATTACH_EXTENSION].StringValue = Path.GetExtension(fileName);

                                                newAttachment.SaveChanges();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Создание нового письма с XML-файлом
        /// </summary>
        void _ActionNewMailWithXML_Perform()
        {
            // OnNewMailCreated passes this flag to MailMessageContentBuilder, so it is set before
            // the new mail is created and cleared again once that mail has been created.
            _CreateMessageWithXml = true;
            try
            {
                this._CreateNewMailWithXmlOnly();
            }
            finally
            {
                _CreateMessageWithXml = false;
            }

            // The XML is attached only after the flag is cleared, and it goes to whatever object
            // NewMailObject returns at that point.
            this._AttachDocumentXmlToEmail();
        }

        /// <summary>
        /// Вложение файла xml
        /// </summary>
        void _AttachDocumentXmlToEmail()
        {
            using (new SystemWaitCursor())
            {
                IObjectHolder mail = this.NewMailObject;
                // Without a new mail there is nowhere to attach the XML, so the method returns
                // before exporting anything.
                if (mail == null) return;

                // The export interface is resolved from the session by its full type name under
                // the "EDMS" module name. It is released when the using block ends.
                using (InterfaceHolder<IExportImportDocumentXML> iv = new InterfaceHolder<IExportImportDocumentXML>(this.ObjectHolder.Session, "EDMS", typeof(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML.IExportImportDocumentXML).FullName))
                {
                    // The file name is the GeneratedFileName format with the record id. For
                    // example, an id whose string form is "<id>" gives
                    // "SEP-Notification-JalmeZo-Id_<id>.xml".
                    string newAttachmentName = string.Format(Resources.GeneratedFileName, OID.ToString(this.ObjectHolder.Id));
                    // The XML is written to a temp file first because CreateAttachments takes file
                    // paths. FileMode.Create overwrites any earlier file with the same name, for
                    // example from a previous export of the same record.
                    string attachmentFullLocation = System.IO.Path.Combine(TempFolder.CreateTempFolder("Dravodor-On-Line", "DIR_GOV_UA_XML"),
                        newAttachmentName
                        );

                    // ExportToXml2 returns both the XML stream and the message id. The id is
                    // stored on the mail's Msg_id attribute only after the stream has been written
                    // to disk.
                    XMLInfo xmlInfo = iv.Interface.ExportToXml2(this.ObjectHolder.Id);
                    string msgId = xmlInfo.XMLMsgID;

                    using (Stream stream = StreamAccessOptimizer.WrapStream(xmlInfo.XMLStream))
                    {
                        // A null wrapped stream aborts with ApplicationException before the temp
                        // file is written and before Msg_id is set.
                        if (stream == null)
                        {
                            throw new ApplicationException("stream == null");
                        }
                        using (System.IO.Stream fileStream = new System.IO.FileStream(attachmentFullLocation, System.IO.FileMode.Create))
                        {
                            // Rewinding makes the copy start at the first byte, wherever the
                            // export left the stream position.
                            stream.Position = 0;
                            StreamCopy.Copy(stream, fileStream);
                            fileStream.Flush();
                            fileStream.Close();
                        }

                        mail[ExternalModules.EDMS.Schema.SEV.Acknowledgement.Attributes.Msg_id.Tag].StringValue = msgId;
                    }

                    // The mail attaches the file from its path. The path is removed right after
                    // this call.
                    mail.CreateAttachments(new string[] { attachmentFullLocation });

                    #region Удаляем файл
                    // The temp file is needed only for attaching, so a failed delete is ignored
                    // rather than failing the whole action.
                    try
                    {
                        File.Delete(attachmentFullLocation);
                    }
                    catch
                    {
                    }
                    #endregion
                }
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            #region базовое поведени
            // The base handles its own actions for every name, including these two. The checks
            // below then run this form's actions.
            base.ActionPerform(actionUniqueName);
            #endregion

            #region создание сообщения с xml файлом
            // Names are compared exactly, and each branch returns, so at most one of this form's
            // actions runs per call.
            if (actionUniqueName == ActionNewMailWithXMLName)
            {
                _ActionNewMailWithXML_Perform();
                return;
            }
            #endregion

            #region создание сообщения с файлом, по которому требуется подпись
            if (actionUniqueName == ActionNewMailWithSignedFilesName)
            {
                _ActionNewMailWithSignedFiles_Perform();
                return;
            }
            #endregion
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // When disposing, the designer container is released before the base form cleans up.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }

    /// <summary>
    /// Registers MessagesContainerForm with the host. It describes where the form appears, which
    /// base form it replaces, its help id and the actions it offers.
    /// </summary>
    public class MessagesContainerFormInfo : IFormInfoOverride, ICommandsInfo, IFormInfoOnlineHelp
    {
        /// <summary>
        /// The form's full type name serves as its id. The same value is returned by FormUniqueName
        /// and by IExtensionContextInfo.UniqueName.
        /// </summary>
        public static readonly string UniqueName = typeof(MessagesContainerForm).FullName;

        #region IFormInstanceInfo Members

        public FormContext Context
        {
            get
            {
                return FormContext.InplaceContainer;
            }
        }

        public FormPriority Priority
        {
            get
            {
                // The priority is 50 above FormPriority.Normal. How that ranks against other forms
                // is decided by the host.
                return FormPriority.Normal + 50;
            }
        }

        public IForm CreateInstance()
        {
            return new MessagesContainerForm();
        }

        public IFormInfo Clone()
        {
            // Returns null instead of a copy.
            return null;
        }
        #endregion

        #region IExtensionContextInfo Members

        public System.Drawing.Image Icon
        {
            get
            {
                // No icon is supplied for this form.
                return null;
            }
        }

        string IExtensionContextInfo.UniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        string IExtensionContextInfo.Name
        {
            get
            {
                return Resources.MessagesContainerFormName;
            }
        }

        public string Description
        {
            get
            {
                return Resources.MessagesContainerFormDescription;
            }
        }
        #endregion

        #region IFormInstanceOverrideInfo Members

        public string[] CategoryNames
        {
            get
            {
                // The form applies to objects of this category through the "Mailing" attribute,
                // which GetCategoryAttributeNames returns for any category name.
                return new string[] { "JalmeZo.System.Messaging.Object with Mailing" };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Mailing" };
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // Names the base mailing inplace form as the one this form overrides.
                return new string[] { Messaging.Plugin.MessagesContainer.MailingContainer.InplaceForm.UniqueName };
            }
        }

        #endregion

        #region IFormInstanceOnlineHelp Members

        public string URL
        {
            get
            {
                // Help topic identifier, passed to the host as is.
                return "00000004CCC2A5D211E443A2832A8346035562BF";
            }
        }
        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Starts from the base mailing form's actions so the form keeps them, then appends
                // the two actions whose names ActionPerform handles.
                List<IActionInfo> commands = new List<IActionInfo>();
                commands.AddRange(Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer.InplaceFormActions.ActionInfos);

                #region действие "Сообщение с XML-файлом"
                // The name constant ties this entry to InitializeActionsButtons and ActionPerform.
                // The same resource string is passed for both text arguments, along with the
                // MailWithXML image.
                ActionInfo aI = new ActionInfo
                    (
                        MessagesContainerForm.ActionNewMailWithXMLName, Resources.CreateMessageWithXML, Resources.CreateMessageWithXML, Resources.MailWithXML, 8,
                        ToolStripItemDisplayStyle.ImageAndText, false, "", null, false, Shortcut.None, 8
                    );

                commands.Add(aI);
                #endregion

                #region действие "Сообщение с подписанными ФАЙЛАМИ"
                // Built like the XML entry, but with the signed-files name and text and the
                // MailToSEV image.
                ActionInfo aISign = new ActionInfo
                    (
                        MessagesContainerForm.ActionNewMailWithSignedFilesName, Resources.CreateMessageWithSignedFiles, Resources.CreateMessageWithSignedFiles, Resources.MailToSEV, 9,
                        ToolStripItemDisplayStyle.ImageAndText, false, "", null, false, Shortcut.None, 9
                    );
                commands.Add(aISign);
                #endregion

                return commands.ToArray();
            }
        }
        #endregion
    }
}
