/*
 * Two WinForms panels for a mail plugin, one for outgoing and one for incoming messages.
 * DocumentFormOutgoing loads the organization and checks the licence. Its button builds a document
 * XML, attaches it, and fills in the subject and recipient of the outbound form. If the message is
 * still unsent, it also hooks that form's AfterSend to record the completed send.
 * DocumentFoundControl downloads an attachment on a background Task, loads it with XMLLoader, and
 * returns to the UI thread to send an acknowledgment and display the document. Downloads of up to
 * 102400 bytes start on their own when the control is activated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DS;

using BrimeTro.Client.Components;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer.MailTextBox;
using Dravodor.FUIS.ErrorUI;

namespace BrimeTro.Express.Plugin {
    /// <summary>
    /// Hidden from the designer's property grid and toolbox. The host activates it inside the
    /// message's inplace form collection, alongside the outbound message form and the attachments
    /// form it looks up.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class DocumentFormOutgoing : BasePropertiesControl {
        /// <summary>
        /// The unique name is matched exactly by FindFormView. If no form (or more than one) is
        /// registered under it, _GetOutboundMessageForm throws.
        /// </summary>
        public const string OUTGOING_MESSAGE_FORM_UNIQ_NAME = "Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.OutboundMessageEncryptedForm";

        /// <summary>
        /// Created on every activation. If Load or the licence check throws, this object stays
        /// non-null but unloaded, and the XML button is hidden so its handler cannot use it.
        /// </summary>
        private Organization _Org;
        /// <summary>
        /// Holds the description label's designer text so Shutdown can restore it after activation
        /// overwrote it with an error or the "already sent" text.
        /// </summary>
        private String _Description;
        /// <summary>
        /// Assigned only when the message has not been sent yet. Otherwise it keeps whatever an
        /// earlier activation stored.
        /// </summary>
        private IOutboundMessageForm _OutboundMessageForm;

        private IContainer components;
        private Label _LabelMainOutgoing;
        private PictureBox _PictureBoxInfo;
        private Label _LabelDescription;
        private Button _ButtonCreateXMLAttach;
        private LicenseExpiredControl _LicenseExpiredControl;

        public DocumentFormOutgoing() {
            InitializeComponent();
        }

        public override System.Drawing.Icon FormIcon {
            get {
                return Resource.icon_Document;
            }
            set {
                //нельзя менять иконку
            }
        }

        /// <summary>
        /// The description is captured before any code path can overwrite the label.
        /// </summary>
        protected override void ActivateRoutine() {
            _Description = _LabelDescription.Text;

            base.ActivateRoutine();
            bool wasSubmittedAndSended = BaseMailMessageHelper.DetectWasSubmittedAndSended(base.ObjectHolder);
            if (!wasSubmittedAndSended) {
                _OutboundMessageForm = this._GetOutboundMessageForm();
                // Removing before adding keeps a single subscription even if the form is activated
                // more than once, so AfterSend records the send only once.
                _OutboundMessageForm.AfterSend -= _OutboundMessageForm_AfterSend;
                _OutboundMessageForm.AfterSend += new EventHandler(_OutboundMessageForm_AfterSend);
            }

            // Organization loading and the licence check share one try block. Any exception,
            // including the one thrown by _ValidateCloudServer, leaves orgLoaded false and puts
            // the message into the description label in the failure style.
            _Org = new Organization();
            bool orgLoaded = false;
            try {
                _Org.Load(base.Session.Session);
                _ValidateCloudServer(base.Session.Session.LicensingManager);
                orgLoaded = true;

                // The warning is hidden first so that a reactivation after renewal does not keep a
                // stale expiry date on screen.
                _LicenseExpiredControl.Visible = false;
                if (Expiration.IsWarningRequired(_Org.Expires)) {
                    _LicenseExpiredControl.SetExpireDate(_Org.Expires);
                    _LicenseExpiredControl.Visible = true;
                }
            } catch (Exception ex) {
                _LabelDescription.Text = ex.Message;
                FailureStyle.ApplyState(_LabelDescription);
            }

            // Subscribed on every activation; Shutdown removes it with an equal delegate, which
            // keeps repeated activations from stacking handlers.
            _ButtonCreateXMLAttach.Click += new EventHandler(_ButtonCreateXMLAttach_Click);
            // Non-short-circuit & gives the same result as && here. Example: unsent and loaded
            // gives visible; sent, or load failed, gives hidden. When the message was sent but
            // loading failed, the label keeps the error text instead of the sent notice.
            _ButtonCreateXMLAttach.Visible = !wasSubmittedAndSended & orgLoaded;
            if (wasSubmittedAndSended) {
                if (orgLoaded) {
                    _LabelDescription.Text = Resource.MailWithDocumentWasSent;
                }
            }
        }

        /// <summary>
        /// An empty value, or one that does not parse as a boolean, passes the check. Only a value
        /// that bool.TryParse reads as true (for example "True") rejects this server.
        /// </summary>
        private void _ValidateCloudServer(IManager licensingManager) {
            string value = licensingManager.GetLicenseUserValue("BrimeTro.Express");
            bool cloud;
            if (!string.IsNullOrEmpty(value) && bool.TryParse(value, out cloud)) {
                if (cloud)
                    throw new ApplicationException("Клієнт BrimeTro Express не можна використовувати з цим сервером: використовуйте звичайний клієнт BrimeTro");
            }
        }

        /// <summary>
        /// Detaches itself first so the send is counted at most once per subscription, then reports
        /// completion against the organization's monthly document limit.
        /// </summary>
        private void _OutboundMessageForm_AfterSend(object sender, EventArgs e) {
            _OutboundMessageForm.AfterSend -= _OutboundMessageForm_AfterSend;

            DocumentsValidator validator = new DocumentsValidator(base.Session.Session, _Org.DocumentsPerMonth);
            validator.SendingCompleted();
        }

        /// <summary>
        /// Undoes what ActivateRoutine changed on this control: the description text and the
        /// button's click handler.
        /// </summary>
        public override void Shutdown() {
            base.Shutdown();
            _LabelDescription.Text = _Description;

            _ButtonCreateXMLAttach.Click -= new EventHandler(_ButtonCreateXMLAttach_Click);
        }

        /// <summary>
        /// Requires exactly one attachments view. It is quietly activated first if it was never
        /// activated, and the call throws when the view is missing or duplicated, or when its form
        /// is not an IAttachmentInplaceForm.
        /// </summary>
        private IAttachmentInplaceForm _GetAttachForm() {
            IAttachmentInplaceForm attachMessageForm = null;

            IInplaceFormView[] v = base.InplaceFormCollectionContainer.FindFormView(AttachmentsInplaceForm.UniqName);
            if (v != null && v.Length == 1) {
                if (!v[0].WasActivated) {
                    base.QuietActivation(v[0]);
                }
                attachMessageForm = v[0].InplaceForm as IAttachmentInplaceForm;
            }

            if (attachMessageForm == null) {
                throw new ApplicationException("IAttachmentInplaceForm not found");
            }

            return attachMessageForm;
        }

        private void _AddFile(string xmlFileName) {
            _GetAttachForm().AttachmentContainerView.Attachments.Add(xmlFileName, true);
        }

        /// <summary>
        /// The same lookup as _GetAttachForm but without activation. It throws on zero or several
        /// matches, or on a form of the wrong type.
        /// </summary>
        private IOutboundMessageForm _GetOutboundMessageForm() {
            IInplaceFormView[] v = base.InplaceFormCollectionContainer.FindFormView(DocumentFormOutgoing.OUTGOING_MESSAGE_FORM_UNIQ_NAME);
            if (v != null && v.Length == 1) {
                IOutboundMessageForm res = v[0].InplaceForm as IOutboundMessageForm;
                if (res != null) {
                    return res;
                }
            }

            throw new ApplicationException("Unable to find Outgoing form with unique name:" + DocumentFormOutgoing.OUTGOING_MESSAGE_FORM_UNIQ_NAME);
        }

        /// <summary>
        /// Replaces the whole To list with a single underlined item whose Tag carries the contact's
        /// address description, cast to the base AddressDescription type. Any recipients the user
        /// typed before are cleared.
        /// </summary>
        private void _SetSubjectAndTo(string subject, ContactEmail to) {
            IOutboundMessageForm form = _GetOutboundMessageForm();
            form.Subject = subject;
            Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 ad = to.GetAddressDescription();
            RichEditItem item = new RichEditItem() { Tag = (Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription)ad, IsUnderlined = true };
            IList<RichEditItem> itemCollection = form.MailRecipientsContainer.RecipientListControlTo.RichTextBox.Items;
            itemCollection.Clear();
            itemCollection.Add(item);
        }

        /// <summary>
        /// Flow: refuse if a document XML is already attached, check the monthly quota, collect
        /// input in CreateXMLForm, build and validate the header, save it to a file, attach the
        /// file, then set the subject and recipient.
        /// </summary>
        private void _ButtonCreateXMLAttach_Click(object sender, EventArgs e) {
            try {
                IAttachmentsCollection attaches = _GetAttachForm().AttachmentContainerView.Attachments;
                // The match is case-insensitive on both name and extension. Example:
                // "Outgoing_Document_7.XML" matches, so the user is told and nothing is created;
                // "document.txt" does not match.
                for (int i = 0; i < attaches.Count; i++) {
                    String fileName = attaches[i].LongFileName.ToLower();
                    String ext = System.IO.Path.GetExtension(fileName).ToLower();
                    if (fileName.Contains("document") && ext == ".xml") {
                        MessageBox.Show(base.Parent, Resource.XMLDocumentFoundInMessage, Resource.ErrorOccured, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                DocumentsValidator validator = new DocumentsValidator(base.Session.Session, _Org.DocumentsPerMonth);
                // Runs before the dialog so a quota breach is reported before the user fills
                // anything in. TermsViolatedException goes to a plain message box below.
                validator.Validate();

                using CreateXMLForm frm = new CreateXMLForm() {
                    Session = base.Session,
                    Organization = _Org
                };

                // Cancelling the dialog leaves attachments, subject and recipients untouched.
                if (frm.ShowDialog(this) != DialogResult.OK) {
                    return;
                }

                String docID = base.ObjectHolder.Id.ToStringRepresentation();

                XMLCreator creator = new XMLCreator(base.Session.ObjectDataManager, base.Session.ActAsUserOID);
                ContactEmail selectedContact = frm.SelectedContact;
                Header h = creator.Create(_Org, docID, frm.SelectedCorrespondent, selectedContact, frm.Files, frm.Content, frm.RegNumber, frm.RegDate);

                // Validation happens before saving, so a header that fails it never produces a
                // file or an attachment.
                _Org.ValidateDocument(h);

                XMLSaver saver = new XMLSaver();
                string xmlFileName = saver.SaveToFile(h, frm.Files);
                this._AddFile(xmlFileName);

                string subject = SubjectGenerator.CreateSubjectForMail(h);
                this._SetSubjectAndTo(subject, selectedContact);
            } catch (TermsViolatedException teex) {
                MessageBox.Show(base.Parent, teex.Message, Resource.ErrorOccured, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (Exception exc) {
                ExceptionForm.ShowException(exc, Resource.ErrorOccured);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout with a 545×200 minimum size. The button's Click is wired in
        /// ActivateRoutine, not here.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentFormOutgoing));
            this._LabelMainOutgoing = new Label();
            this._PictureBoxInfo = new PictureBox();
            this._LabelDescription = new Label();
            this._ButtonCreateXMLAttach = new Button();
            this._LicenseExpiredControl = new LicenseExpiredControl();
            ((ISupportInitialize)this._PictureBoxInfo).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelMainOutgoing
            // 
            this._LabelMainOutgoing.AutoEllipsis = true;
            resources.ApplyResources(this._LabelMainOutgoing, "_LabelMainOutgoing");
            this._LabelMainOutgoing.Name = "_LabelMainOutgoing";
            // 
            // _PictureBoxInfo
            // 
            this._PictureBoxInfo.Image = Resource.document_green_with_info_;
            resources.ApplyResources(this._PictureBoxInfo, "_PictureBoxInfo");
            this._PictureBoxInfo.Name = "_PictureBoxInfo";
            this._PictureBoxInfo.TabStop = false;
            // 
            // _LabelDescription
            // 
            resources.ApplyResources(this._LabelDescription, "_LabelDescription");
            this._LabelDescription.Name = "_LabelDescription";
            // 
            // _ButtonCreateXMLAttach
            // 
            resources.ApplyResources(this._ButtonCreateXMLAttach, "_ButtonCreateXMLAttach");
            this._ButtonCreateXMLAttach.Name = "_ButtonCreateXMLAttach";
            this._ButtonCreateXMLAttach.UseVisualStyleBackColor = true;
            // 
            // _LicenseExpiredControl
            // 
            resources.ApplyResources(this._LicenseExpiredControl, "_LicenseExpiredControl");
            this._LicenseExpiredControl.Name = "_LicenseExpiredControl";
            // 
            // DocumentFormOutgoing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._LicenseExpiredControl);
            this.Controls.Add(this._ButtonCreateXMLAttach);
            this.Controls.Add(this._LabelDescription);
            this.Controls.Add(this._LabelMainOutgoing);
            this.Controls.Add(this._PictureBoxInfo);
            this.MinimumSize = new Size(545, 200);
            this.Name = "DocumentFormOutgoing";
            ((ISupportInitialize)this._PictureBoxInfo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The host sets the internal properties and then calls ActivateRoutine, which reads AttachSize
    /// and uses DocumentInfo, FileDownloader, AckSender, SenderAddressExtractor and
    /// DocumentDisplayer.
    /// </summary>
    public class DocumentFoundControl : UserControl {
        // 100 кб
        public const int AUTO_DOWNLOAD_ATTACH_SIZE = 102400;
        /// <summary>
        /// The UI thread's UI culture, captured at activation and applied to the worker thread so
        /// that resource strings and formatting match the interface.
        /// </summary>
        CultureInfo _CultureInfo;
        /// <summary>
        /// Passed to the worker both as the progress and cancellation channel and as the IShutDown
        /// that _TaskCompleted checks.
        /// </summary>
        ProgressCallbackForDocumentFound _ProgressCallback;
        /// <summary>
        /// A non-null value means a download is running. _TaskCompleted and Shutdown reset it to
        /// null.
        /// </summary>
        System.Threading.Tasks.Task _ThreadTask;

        private IContainer components;
        private Label _LabelNoDocumentHeader;
        private PictureBox _PictureBoxInfo;
        private Label _LabelDescr;
        private Button _ButtonStartDownload;
        private Button _ButtonStop;
        private Label _LabelDownloadDescription;

        public DocumentFoundControl() {
            InitializeComponent();
        }

        /// <summary>
        /// The size limit is inclusive. Example: 80000 bytes starts downloading at once; 200000
        /// bytes waits for the user to press the start button.
        /// </summary>
        internal void ActivateRoutine() {
            this._ProgressCallback = new ProgressCallbackForDocumentFound(this, _LabelDownloadDescription);
            _CultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
            _LabelDownloadDescription.Text = String.Empty;
            _UpdateControls();
            if (AttachSize <= AUTO_DOWNLOAD_ATTACH_SIZE) {
                this._ButtonStartDownload_Click(this, EventArgs.Empty);
            }
        }

        internal Ack.IExpressAckSender AckSender { get; set; }

        internal Ack.ISenderAddressExtractor SenderAddressExtractor { get; set; }

        internal DS.OID EmailID { get; set; }

        internal DS.OID AttachID { get; set; }

        internal long AttachSize { get; set; }

        internal CachedDocumentInfo DocumentInfo { get; set; }

        internal IFileDownloader FileDownloader { get; set; }

        internal IDocumentDisplayer DocumentDisplayer { get; set; }

        /// <summary>
        /// Runs on a thread-pool thread. Cancellation is checked only after the download and after
        /// the "unpacking" label update; UI changes go through Invoke.
        /// </summary>
        private void _ThreadTaskBody(IProgressCallback2 progressCallback, IShutDown shutDown) {
            IDocument doc = null;
            Exception resultEx = null;
            try {
                System.Threading.Thread.CurrentThread.CurrentUICulture = _CultureInfo;
                System.Threading.Thread.CurrentThread.CurrentCulture = _CultureInfo;

                if (DocumentInfo == null) {
                    throw new ApplicationException("DocumentInfo == null");
                }

                String fileName = this.FileDownloader.Download(AttachID, DocumentInfo.Folder, DocumentInfo.FileName, progressCallback);
                if (progressCallback.CancelRequested) {
                    return;
                }

                this.Invoke(new MethodInvoker(() => { this._LabelDownloadDescription.Text = Resource.UnpackingDocument; }));
                if (progressCallback.CancelRequested) {
                    this.Invoke(new MethodInvoker(() => { this._LabelDownloadDescription.Text = String.Empty; }));
                    return;
                }

                XMLLoader loader = new XMLLoader();
                doc = loader.LoadFromFile(fileName, true, progressCallback);
            } catch (Exception exc) {
                resultEx = exc;
            } finally {
                try {
                    if (this.InvokeRequired) {
                        this.Invoke(new MethodInvoker(() => {
                            _TaskCompleted(doc, resultEx, progressCallback, shutDown);
                        }));
                    } else {
                        _TaskCompleted(doc, resultEx, progressCallback, shutDown);
                    }
                } catch (ObjectDisposedException ode) {
                    //NOP
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. It clears the busy state first, then does nothing further if the
        /// control was shut down or disposed. Otherwise it shows the error, the cancellation
        /// notice, or the document.
        /// </summary>
        private void _TaskCompleted(IDocument doc, Exception ex, IProgressCallback2 progressCallback, IShutDown shutDown) {
            this._ThreadTask = null;

            if (shutDown.Shutdowned)
                return;

            if (this.IsDisposed)
                return;

            this._UpdateControls();
            this._LabelDownloadDescription.Text = String.Empty;
            if (ex != null) {
                ExceptionForm.ShowException(this, ex.Message, ex.ToString(), Resource.ErrorOccured);
            } else {
                if (progressCallback.CancelRequested) {
                    MessageBox.Show(this, Resource.DownloadAndUnpackCancelled, Resource.OperationCancelled, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                } else {
                    // Как только отображается форма, документ считается доставленным и акцептированным

                    try {
                        if (doc.MessageType != 0) { // Команды не могут обрабатываться внешними модулями. WORKAROUND
                            String senderAddress = this.SenderAddressExtractor.GetSenderAddress();

                            this.AckSender.SendDeliveredAndAccepted(EmailID, doc, senderAddress);
                        }
                    } catch (Exception exc) {
                        Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(this, exc.Message, exc.ToString(), Resource.ErrorOccured);
                    }

                    this.DocumentDisplayer.ShowDocument(doc, DocumentInfo.FolderForFiles);
                }
            }
        }

        private bool _TaskIsBusy {
            get {
                if (_ThreadTask == null) {
                    return false;
                } else {
                    return true;
                }
            }
        }

        /// <summary>
        /// Start is enabled only when idle and Stop only while busy; both are recomputed whenever
        /// the task starts or finishes.
        /// </summary>
        private void _UpdateControls() {
            _ButtonStartDownload.Enabled = !_TaskIsBusy;
            _ButtonStop.Enabled = _TaskIsBusy;
        }

        private void _ButtonStartDownload_Click(object sender, EventArgs e) {
            if (_TaskIsBusy) {
                return;
            }

            // The flag is cleared so that a Stop from the previous run does not cancel the new one
            // at once.
            this._ProgressCallback.CancelRequested = false;

            _ThreadTask = new System.Threading.Tasks.Task(() => {
                this._ThreadTaskBody(this._ProgressCallback, this._ProgressCallback);
            });
            _ThreadTask.Start();

            _UpdateControls();
        }

        /// <summary>
        /// Stop only raises the flag. The worker notices it at its next check, and until then the
        /// button stays disabled.
        /// </summary>
        private void _ButtonStop_Click(object sender, EventArgs e) {
            _ButtonStop.Enabled = false;
            this._ProgressCallback.CancelRequested = true;
        }

        /// <summary>
        /// The task reference is dropped without waiting for the task to end. The running task's
        /// completion callback then checks this callback's shutdown state and skips all UI work.
        /// </summary>
        internal void Shutdown() {
            _ThreadTask = null;
            if (_ProgressCallback != null) {
                _ProgressCallback.Shutdown();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; unlike DocumentFormOutgoing, both button Click handlers are wired here.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentFoundControl));
            this._LabelNoDocumentHeader = new Label();
            this._PictureBoxInfo = new PictureBox();
            this._LabelDescr = new Label();
            this._ButtonStartDownload = new Button();
            this._ButtonStop = new Button();
            this._LabelDownloadDescription = new Label();
            ((ISupportInitialize)this._PictureBoxInfo).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelNoDocumentHeader
            // 
            resources.ApplyResources(this._LabelNoDocumentHeader, "_LabelNoDocumentHeader");
            this._LabelNoDocumentHeader.Name = "_LabelNoDocumentHeader";
            // 
            // _PictureBoxInfo
            // 
            resources.ApplyResources(this._PictureBoxInfo, "_PictureBoxInfo");
            this._PictureBoxInfo.Image = Resource.document_green_with_info_;
            this._PictureBoxInfo.Name = "_PictureBoxInfo";
            this._PictureBoxInfo.TabStop = false;
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _ButtonStartDownload
            // 
            resources.ApplyResources(this._ButtonStartDownload, "_ButtonStartDownload");
            this._ButtonStartDownload.Name = "_ButtonStartDownload";
            this._ButtonStartDownload.UseVisualStyleBackColor = true;
            this._ButtonStartDownload.Click += new EventHandler(this._ButtonStartDownload_Click);
            // 
            // _ButtonStop
            // 
            resources.ApplyResources(this._ButtonStop, "_ButtonStop");
            this._ButtonStop.Name = "_ButtonStop";
            this._ButtonStop.UseVisualStyleBackColor = true;
            this._ButtonStop.Click += new EventHandler(this._ButtonStop_Click);
            // 
            // _LabelDownloadDescription
            // 
            resources.ApplyResources(this._LabelDownloadDescription, "_LabelDownloadDescription");
            this._LabelDownloadDescription.Name = "_LabelDownloadDescription";
            // 
            // DocumentFoundControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._LabelDownloadDescription);
            this.Controls.Add(this._ButtonStop);
            this.Controls.Add(this._ButtonStartDownload);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelNoDocumentHeader);
            this.Controls.Add(this._PictureBoxInfo);
            this.Name = "DocumentFoundControl";
            ((ISupportInitialize)this._PictureBoxInfo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
