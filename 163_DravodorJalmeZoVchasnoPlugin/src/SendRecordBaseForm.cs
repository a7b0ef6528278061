/*
 * Shows a read-only properties view of a send record and offers two actions on it: adding a
 * signature and rejecting. When ActivateRoutine runs, it copies the record's recipient, document
 * id, date, error and status properties into text boxes. For a multilateral record it then
 * replaces the recipient boxes with lists built from every correspondent record under the parent
 * object. UpdateActionsButtons shows or hides the two actions using the same status code and the
 * record's signature-and-stamp children. ActionPerform routes an action name to a handler that
 * runs a dialog and then calls the external document manager with the record id, while
 * SendRecordBaseFormInfo registers the form, its categories and both actions under the same name
 * strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using NonDerivedForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{

    #region Plugin form

    /// <summary>
    /// Properties form of a send record.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class SendRecordBaseForm : NonDerivedForm
    {
        /// <summary>
        /// The same value is returned by FormUniqueName and by SendRecordBaseFormInfo.UniqueName,
        /// since both take the form type's full name.
        /// </summary>
        public static string UniqueName = typeof(SendRecordBaseForm).FullName;
        /// <summary>
        /// These action name strings are shared three ways. ActionInfos registers the actions under
        /// them, UpdateActionsButtons looks the actions up by them, and ActionPerform compares
        /// against them. Changing one value changes all three uses together.
        /// </summary>
        public static string ActionAddSignature = "_ActionAddSignature";
        public static string ActionRejectName = "_ActionReject";

        private System.ComponentModel.IContainer components;
        private Label _EDRPOURecipientLabel;
        private TextBox _EDRPOURecipientTextBox;
        private Label _MailboxRecipientLabel;
        private TextBox _RecipientMailboxTextBox;
        private Label _ResultDocIDLabel;
        private TextBox _ResultDocIDTextBox;
        private Label _SendedLabel;
        private TextBox _SendedTextBox;
        private Label _DeliveredLabel;
        private TextBox _DeliveredTextBox;
        private Label _AcceptedLabel;
        private TextBox _AcceptedTextBox;
        private Label _RejectedLabel;
        private TextBox _RejectedTextBox;
        private Label _StatusLabel;
        private TextBox _StatusTextBox;
        private Label _ErrorLabel;
        private TextBox _ErrorTextBox;
        private CheckBox _IsMultilateralCheckBox;

        #region Construction

        /// <summary>
        /// Create
        /// </summary>
        public SendRecordBaseForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Overrides from FormBase
        /// <summary>
        /// Override from BaseForm
        /// </summary>
        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Clears the box before reading, so a property that does not exist leaves the box empty
        /// rather than keeping earlier text.
        /// </summary>
        private void _LoadStringProp(TextBox textBox, DS.TPropertyTag tag)
        {
            textBox.Text = null;
            var prop = ObjectHolder[tag];
            if (prop.Exists)
            {
                textBox.Text = prop.StringValue;
            }
        }

        /// <summary>
        /// Works like _LoadStringProp, but the display text comes from the date value's own
        /// ToString.
        /// </summary>
        private void _LoadDateProp(TextBox textBox, DS.TPropertyTag tag)
        {
            textBox.Text = null;
            var prop = ObjectHolder[tag];
            if (prop.Exists)
            {
                textBox.Text = prop.DateValue.ToString();
            }
        }

        /// <summary>
        /// Override from BasePropertiesControl
        /// </summary>
        protected override void ActivateRoutine()
        {
            // The base activation runs first, before any of this form's boxes are filled from
            // ObjectHolder.
            base.ActivateRoutine();

            // Both recipient boxes are filled here from the record itself. For a multilateral
            // record, _FillAllEDRPOUANDMailRecipients overwrites them further down, so that call
            // must stay after these loads.
            _LoadStringProp(_EDRPOURecipientTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.RecipientEdrpou.Tag);
            _LoadStringProp(_RecipientMailboxTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.RecipientEmail.Tag);
            _LoadStringProp(_ResultDocIDTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.IDDocument.Tag);
            _LoadDateProp(_SendedTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.SendDate.Tag);
            _LoadDateProp(_DeliveredTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.DeliveredDate.Tag);
            _LoadDateProp(_AcceptedTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.AcceptDate.Tag);
            _LoadDateProp(_RejectedTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.RejectDate.Tag);
            _LoadStringProp(_ErrorTextBox, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.ErrorText.Tag);
            // The checkbox is reset first, so it is checked only when the IsMultilateral property
            // exists and is true. A missing property counts as false.
            _IsMultilateralCheckBox.Checked = false;

            bool isMultiLateral = false;
            var prop = ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.IsMultilateral.Tag];
            if (prop.Exists && prop.BoolValue)
            {
                _IsMultilateralCheckBox.Checked = isMultiLateral = true;
            }

            if (isMultiLateral)
            {
                _FillAllEDRPOUANDMailRecipients();
            }

            // These signature-and-stamp children of the record decide between texts for two of the
            // status codes below. A null result and an empty array are both treated as having
            // none.
            DS.OID[] signaturesAndStamps = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(ObjectHolder.Id, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.SignaturesAndStamps.Tag);
            var propStatus = ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.StatusDocument.Tag];
            _StatusTextBox.Text = null;
            // When no status property exists, the box stays empty. An unknown code falls to the
            // default case and is shown as the raw string.
            if (propStatus.Exists)
            {
                string statusCode = propStatus.StringValue;
                switch (statusCode)
                {
                    case "7002":
                        _StatusTextBox.Text = Resource.DocumentSentForFirstSignText;
                        break;
                    case "7004":
                        // For code 7004, the text depends only on whether signature-and-stamp
                        // children exist: the awaiting-your-signature text when there are none,
                        // the counterparty text otherwise.
                        if (signaturesAndStamps == null || signaturesAndStamps.Length == 0)
                        {
                            _StatusTextBox.Text = Resource.AwaitingYourSignature;
                        }
                        else
                        {
                            _StatusTextBox.Text = Resource.AwaitKontragentSignText;
                        }
                        break;
                    case "7006":
                        _StatusTextBox.Text = Resource.RejectDocumentDone;
                        break;
                    case "7008":
                        _StatusTextBox.Text = Resource.AllSignaturesArePresent;
                        break;
                    case "7010":
                        // For code 7010, the extended "await your sign" text appears only for a
                        // record that is not multilateral and has no signature-and-stamp children.
                        // Every other 7010 case falls through to the shorter text below.
                        if (!isMultiLateral)
                        {
                            if (signaturesAndStamps == null || signaturesAndStamps.Length == 0)
                            {
                                _StatusTextBox.Text = Resource.DocumentSentToKorrsAndAwaitYourSignText;
                                break;
                            }
                        }

                        _StatusTextBox.Text = Resource.DocumentSentToKorrsText;
                        break;
                    default:
                        _StatusTextBox.Text = statusCode;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds two "; "-separated lists from the correspondents of all records held by the
        /// parent object under the Records tag, and writes them into the recipient boxes. If no
        /// correspondents are found, both boxes end up as empty strings, which replaces the values
        /// loaded from the record itself.
        /// </summary>
        private void _FillAllEDRPOUANDMailRecipients()
        {
            #region data from recipients

            StringBuilder sEDRPOU = new StringBuilder();
            StringBuilder sMail = new StringBuilder();
            var recsald = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(ObjectHolder.Parent.Id, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Document.Attributes.Records.Tag);
            if (recsald != null && recsald.Length > 0)
            {
                // Fetches only the Correspondent property for each record. Row i of the result
                // belongs to record i, which is why the loop below requires the two arrays to have
                // equal length.
                var resRecords = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(recsald, new[] { Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes.Correspondent.Tag });
                List<DS.OID> allconts = new List<DS.OID>();
                if (resRecords != null && resRecords.Length == recsald.Length)
                {
                    for (int i = 0; i < resRecords.Length; i++)
                    {
                        // A record whose row is null, empty, or whose first entry carries a
                        // different tag adds no correspondent. Such records are skipped rather
                        // than holding a slot.
                        if (resRecords[i] != null && resRecords[i].Length >= 1 && DS.TPropertyTagExtensions.IsEquals(resRecords[i][0].PropertyTag, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes.Correspondent.Tag))
                        {
                            allconts.Add(resRecords[i][0].Value.GetoidVal());
                        }
                    }
                }

                if (allconts.Count > 0)
                {
                    // The three tags are requested in a fixed order (personal id code, mailbox,
                    // email address). The checks below read entries 0, 1 and 2 by that position.
                    var resConts = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(allconts.ToArray(), new[] { PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag, PropertyTags.Kontragent.PR_EMAIL_ADDRESS });
                    if (resConts != null && resConts.Length == allconts.Count)
                    {
                        for (int i = 0; i < allconts.Count; i++)
                        {
                            // A correspondent whose row does not have exactly three entries is
                            // skipped entirely, so it adds to neither list.
                            if (resConts[i] != null && resConts[i].Length == 3)
                            {
                                // When the id code entry does not match its tag, a single space is
                                // appended in its place, so the correspondent still keeps a slot
                                // in the id list. Example: codes "A" and a missing one give "A;
                                // ".
                                string edr = " ";
                                if (DS.TPropertyTagExtensions.IsEquals(resConts[i][0].PropertyTag, PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                                {
                                    edr = resConts[i][0].Value.GetstrVal();
                                }

                                if (sEDRPOU.Length > 0)
                                {
                                    sEDRPOU.Append("; ");
                                }
                                sEDRPOU.Append(edr);

                                string mail = null;
                                // The mailbox property is preferred over the plain email address,
                                // which is read only when the mailbox entry's tag does not match.
                                // Unlike the id list, an empty or missing mail adds nothing.
                                // Example: mails "x", none, "y" give "x; y", so positions in the
                                // two lists can differ.
                                if (DS.TPropertyTagExtensions.IsEquals(resConts[i][1].PropertyTag, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag))
                                {
                                    mail = resConts[i][1].Value.GetstrVal();
                                }
                                else if (DS.TPropertyTagExtensions.IsEquals(resConts[i][2].PropertyTag, PropertyTags.Kontragent.PR_EMAIL_ADDRESS))
                                {
                                    mail = resConts[i][2].Value.GetstrVal();
                                }
                                if (string.IsNullOrEmpty(mail) == false)
                                {
                                    if (sMail.Length > 0)
                                    {
                                        sMail.Append("; ");
                                    }
                                    sMail.Append(mail);
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            _EDRPOURecipientTextBox.Text = sEDRPOU.ToString();
            _RecipientMailboxTextBox.Text = sMail.ToString();
        }

        /// <summary>
        /// Control UpdateActionsButtons during activation.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            #region Hide def action buttons

            // Both actions start hidden. They are shown again only in the status branch below, so
            // a record with no status and no signature-and-stamp children keeps both hidden.
            base.UpdateActionsButtons();
            ObjectModel.DataRepresentation.Plugins.Commands.IAction actionAddSignature = _FindActionByName(ActionAddSignature);
            if (actionAddSignature != null)
            {
                actionAddSignature.Visible = false;
            }

            ObjectModel.DataRepresentation.Plugins.Commands.IAction actionReject = _FindActionByName(ActionRejectName);
            if (actionReject != null)
            {
                actionReject.Visible = false;
            }
            #endregion

            DS.OID[] signaturesAndStamps = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(ObjectHolder.Id, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.SignaturesAndStamps.Tag);
            var propStatus = ObjectHolder[Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.StatusDocument.Tag];
            // Once the record has any signature-and-stamp children, both actions stay hidden
            // whatever the status is.
            if (signaturesAndStamps != null && signaturesAndStamps.Length > 0)
            {
                if (actionAddSignature != null) actionAddSignature.Visible = false;
                if (actionReject != null) actionReject.Visible = false;
            }
            else if (propStatus.Exists)
            {
                // With a status present, both actions are made visible first and then narrowed by
                // code. Codes 7002, 7006 and 7008 hide both, 7010 hides only reject, and any other
                // code leaves both shown.
                if (actionAddSignature != null) actionAddSignature.Visible = true;
                if (actionReject != null) actionReject.Visible = true;

                string statusCode = propStatus.StringValue;
                switch (statusCode)
                {
                    case "7002":
                    case "7006":
                    case "7008":
                        if (actionAddSignature != null) actionAddSignature.Visible = false;
                        if (actionReject != null) actionReject.Visible = false;
                        break;
                    case "7010":
                        if (actionReject != null) actionReject.Visible = false;
                        break;
                    default:
                        break;
                }
            }
        }

        private ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(string name)
        {
            // Returns null when no action manager is set. Every caller checks for null before
            // touching Visible.
            if (_ActionManager == null) return null;

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Action AddSignature
        /// </summary>
        private void _ActionAddSignature_Perform()
        {
            try
            {
                // Reads the record's FileToSend property. If the result is missing, or its first
                // entry carries another tag, the method throws before any dialog opens.
                var arrFileBodies = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new[] { Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.FileToSend.Tag });
                if (arrFileBodies == null || arrFileBodies.Length == 0 || DS.TPropertyTagExtensions.IsEquals(arrFileBodies[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.BaseRecord.Attributes.FileToSend.Tag) == false)
                {
                    throw new ApplicationServer.JalmeZoException(Resource.NotDocumentVchasno);
                }
                var fileBody = arrFileBodies[0].Value.GetoidVal();
                // The digital signatures are looked up as children of the file body object named
                // by FileToSend, not of the record. With none found, the method throws, and the
                // catch below shows the error.
                var digitalSignatures = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(new[] { fileBody }, new[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, new DS.TableRestriction());
                if (digitalSignatures == null || digitalSignatures.Length == 0)
                {
                    throw new ApplicationServer.JalmeZoException(Resource.NoDigitalSignaturesFoundText);
                }

                DS.OID selectedSignatureOID = ApplicationServer.Converters.OID.Unspecified;
                DS.OID selectedStampOID = ApplicationServer.Converters.OID.Unspecified;
                //select Digital signature to Add
                using (new SystemWaitCursor())
                {
                    using (ChooseDigitalSignaturesForm dlg = new ChooseDigitalSignaturesForm(((ISessionHolder)ObjectHolder).Session.Session, digitalSignatures, ApplicationServer.Converters.OID.Unspecified, ApplicationServer.Converters.OID.Unspecified))
                    {
                        // Cancelling the dialog returns before the external module is called, so
                        // nothing is added and no success message appears.
                        if (dlg.ShowDialog() != DialogResult.OK)
                        {//cancel
                            return;
                        }

                        //selected
                        selectedSignatureOID = dlg.SelectedSignatureOID;
                        selectedStampOID = dlg.SelectedStampOID;
                    }
                }

                using (new SystemWaitCursor())
                {
                    // The document manager interface is fetched by module name and interface type
                    // name, and is disposed as soon as the call returns. The record id and the
                    // signature and stamp chosen in the dialog are passed through unchanged.
                    using (Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces.IDocumentManager srv = (Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces.IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces.IDocumentManager).FullName))
                    {
                        srv.AddSignaturesFromRecord(ObjectHolder.Id, selectedSignatureOID, selectedStampOID);
                    }
                }

                MessageBox.Show(Resource.AddSignatureSuccessText, Resource.AddSignatureText, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any exception thrown in the steps above, including the two missing-data cases,
                // ends up here and is shown with the add-signature title. Nothing is rethrown.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.AddSignatureText);
            }
        }

        /// <summary>
        /// Action Reject
        /// </summary>
        private void _ActionReject_Perform()
        {
            try
            {
                string comment;
                using (RejectDocumentForm reject = new RejectDocumentForm())
                {
                    ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(reject);
                    if (reject.ShowDialog(Parent) != DialogResult.OK)
                    {//cancel
                        return;
                    }

                    comment = reject.RejectComment;
                }
                // Line breaks are flattened to spaces. Environment.NewLine is replaced first, so
                // "a\r\nb" becomes "a b" with one space where a Windows line break was, and any
                // lone '\r' or '\n' left over also becomes a space. A null comment is passed on as
                // null.
                if (comment != null) comment = comment.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');

                using (new SystemWaitCursor())
                {
                    using (Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces.IDocumentManager srv = (Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces.IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces.IDocumentManager).FullName))
                    {
                        // The reject call takes the record id and the flattened comment. It is
                        // made only after the dialog returned OK.
                        srv.RejectFromRecord(ObjectHolder.Id, comment);
                    }
                }
                MessageBox.Show(Parent, Resource.RejectDocumentDone, Resource.RejectDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Unlike the add-signature handler, this passes the message and the full exception
                // text separately to the error form, using the reject title.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.RejectDocument);
            }
        }

        /// <summary>
        /// Override from BasePropertiesControl
        /// </summary>
        /// <param name="actionUniqueName"></param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles its own actions first. Then this form matches the two names
            // it registered, and any other name does nothing more here.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionAddSignature)
            {
                _ActionAddSignature_Perform();
                return;
            }

            if (actionUniqueName == ActionRejectName)
            {
                _ActionReject_Perform();
                return;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Override from Base Props Control
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then always lets the
            // base release its own resources.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-built layout: every text box is read-only, and text and positions come from the
        /// form's resources keyed by control name.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendRecordBaseForm));
            this._EDRPOURecipientLabel = new System.Windows.Forms.Label();
            this._EDRPOURecipientTextBox = new System.Windows.Forms.TextBox();
            this._MailboxRecipientLabel = new System.Windows.Forms.Label();
            this._RecipientMailboxTextBox = new System.Windows.Forms.TextBox();
            this._ResultDocIDLabel = new System.Windows.Forms.Label();
            this._ResultDocIDTextBox = new System.Windows.Forms.TextBox();
            this._SendedLabel = new System.Windows.Forms.Label();
            this._SendedTextBox = new System.Windows.Forms.TextBox();
            this._DeliveredLabel = new System.Windows.Forms.Label();
            this._DeliveredTextBox = new System.Windows.Forms.TextBox();
            this._AcceptedLabel = new System.Windows.Forms.Label();
            this._AcceptedTextBox = new System.Windows.Forms.TextBox();
            this._RejectedLabel = new System.Windows.Forms.Label();
            this._RejectedTextBox = new System.Windows.Forms.TextBox();
            this._StatusLabel = new System.Windows.Forms.Label();
            this._StatusTextBox = new System.Windows.Forms.TextBox();
            this._ErrorLabel = new System.Windows.Forms.Label();
            this._ErrorTextBox = new System.Windows.Forms.TextBox();
            this._IsMultilateralCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _EDRPOURecipientLabel
            // 
            resources.ApplyResources(this._EDRPOURecipientLabel, "_EDRPOURecipientLabel");
            this._EDRPOURecipientLabel.Name = "_EDRPOURecipientLabel";
            // 
            // _EDRPOURecipientTextBox
            // 
            resources.ApplyResources(this._EDRPOURecipientTextBox, "_EDRPOURecipientTextBox");
            this._EDRPOURecipientTextBox.Name = "_EDRPOURecipientTextBox";
            this._EDRPOURecipientTextBox.ReadOnly = true;
            // 
            // _MailboxRecipientLabel
            // 
            resources.ApplyResources(this._MailboxRecipientLabel, "_MailboxRecipientLabel");
            this._MailboxRecipientLabel.Name = "_MailboxRecipientLabel";
            // 
            // _RecipientMailboxTextBox
            // 
            resources.ApplyResources(this._RecipientMailboxTextBox, "_RecipientMailboxTextBox");
            this._RecipientMailboxTextBox.Name = "_RecipientMailboxTextBox";
            this._RecipientMailboxTextBox.ReadOnly = true;
            // 
            // _ResultDocIDLabel
            // 
            resources.ApplyResources(this._ResultDocIDLabel, "_ResultDocIDLabel");
            this._ResultDocIDLabel.Name = "_ResultDocIDLabel";
            // 
            // _ResultDocIDTextBox
            // 
            resources.ApplyResources(this._ResultDocIDTextBox, "_ResultDocIDTextBox");
            this._ResultDocIDTextBox.Name = "_ResultDocIDTextBox";
            this._ResultDocIDTextBox.ReadOnly = true;
            // 
            // _SendedLabel
            // 
            resources.ApplyResources(this._SendedLabel, "_SendedLabel");
            this._SendedLabel.Name = "_SendedLabel";
            // 
            // _SendedTextBox
            // 
            resources.ApplyResources(this._SendedTextBox, "_SendedTextBox");
            this._SendedTextBox.Name = "_SendedTextBox";
            this._SendedTextBox.ReadOnly = true;
            // 
            // _DeliveredLabel
            // 
            resources.ApplyResources(this._DeliveredLabel, "_DeliveredLabel");
            this._DeliveredLabel.Name = "_DeliveredLabel";
            // 
            // _DeliveredTextBox
            // 
            resources.ApplyResources(this._DeliveredTextBox, "_DeliveredTextBox");
            this._DeliveredTextBox.Name = "_DeliveredTextBox";
            this._DeliveredTextBox.ReadOnly = true;
            // 
            // _AcceptedLabel
            // 
            resources.ApplyResources(this._AcceptedLabel, "_AcceptedLabel");
            this._AcceptedLabel.Name = "_AcceptedLabel";
            // 
            // _AcceptedTextBox
            // 
            resources.ApplyResources(this._AcceptedTextBox, "_AcceptedTextBox");
            this._AcceptedTextBox.Name = "_AcceptedTextBox";
            this._AcceptedTextBox.ReadOnly = true;
            // 
            // _RejectedLabel
            // 
            resources.ApplyResources(this._RejectedLabel, "_RejectedLabel");
            this._RejectedLabel.Name = "_RejectedLabel";
            // 
            // _RejectedTextBox
            // 
            resources.ApplyResources(this._RejectedTextBox, "_RejectedTextBox");
            this._RejectedTextBox.Name = "_RejectedTextBox";
            this._RejectedTextBox.ReadOnly = true;
            // 
            // _StatusLabel
            // 
            resources.ApplyResources(this._StatusLabel, "_StatusLabel");
            this._StatusLabel.Name = "_StatusLabel";
            // 
            // _StatusTextBox
            // 
            resources.ApplyResources(this._StatusTextBox, "_StatusTextBox");
            this._StatusTextBox.Name = "_StatusTextBox";
            this._StatusTextBox.ReadOnly = true;
            // 
            // _ErrorLabel
            // 
            resources.ApplyResources(this._ErrorLabel, "_ErrorLabel");
            this._ErrorLabel.Name = "_ErrorLabel";
            // 
            // _ErrorTextBox
            // 
            resources.ApplyResources(this._ErrorTextBox, "_ErrorTextBox");
            this._ErrorTextBox.Name = "_ErrorTextBox";
            this._ErrorTextBox.ReadOnly = true;
            // 
            // _IsMultilateralCheckBox
            // 
            resources.ApplyResources(this._IsMultilateralCheckBox, "_IsMultilateralCheckBox");
            this._IsMultilateralCheckBox.Name = "_IsMultilateralCheckBox";
            this._IsMultilateralCheckBox.UseVisualStyleBackColor = true;
            // 
            // SendRecordBaseForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._IsMultilateralCheckBox);
            this.Controls.Add(this._ErrorTextBox);
            this.Controls.Add(this._ErrorLabel);
            this.Controls.Add(this._StatusTextBox);
            this.Controls.Add(this._StatusLabel);
            this.Controls.Add(this._RejectedTextBox);
            this.Controls.Add(this._RejectedLabel);
            this.Controls.Add(this._AcceptedTextBox);
            this.Controls.Add(this._AcceptedLabel);
            this.Controls.Add(this._DeliveredTextBox);
            this.Controls.Add(this._DeliveredLabel);
            this.Controls.Add(this._SendedTextBox);
            this.Controls.Add(this._SendedLabel);
            this.Controls.Add(this._ResultDocIDTextBox);
            this.Controls.Add(this._ResultDocIDLabel);
            this.Controls.Add(this._RecipientMailboxTextBox);
            this.Controls.Add(this._MailboxRecipientLabel);
            this.Controls.Add(this._EDRPOURecipientTextBox);
            this.Controls.Add(this._EDRPOURecipientLabel);
            this.Name = "SendRecordBaseForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Информация о форме
    /// </summary>
    public class SendRecordBaseFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        /// <summary>
        /// Context
        /// </summary>
        public FormContext Context
        {
            get
            {
                // The form is reported with the in-place context and low priority. Both values are
                // fixed and do not depend on the record.
                return FormContext.Inplace;
            }
        }

        /// <summary>
        /// Priority
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Low; }
        }

        /// <summary>
        /// Create instance
        /// </summary>
        /// <returns></returns>
        public ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            // Each call creates a new form. Any state, such as the loaded text boxes, is set later
            // by ActivateRoutine.
            return new SendRecordBaseForm();
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Icon
        /// </summary>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// UniqueName
        /// </summary>
        string ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            // Explicit interface member returning the static UniqueName below, which equals the
            // form's FormUniqueName.
            get { return UniqueName; }
        }

        /// <summary>
        /// Name
        /// </summary>
        string ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Name
        {
            get { return Resource.RecordFormName; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return Resource.RecordFormName; }
        }

        /// <summary>
        /// FormCategoryNames
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // Lists the six category names this info reports. GetCategoryAttributeNames
                // returns null for every one of them.
                return new string[]
                {
                    "JalmeZo.Vchasno.Send record.Queue",
                    "JalmeZo.Vchasno.Send record.Document sent",
                    "JalmeZo.Vchasno.Send record.Delivered",
                    "JalmeZo.Vchasno.Send record.Accepted",
                    "JalmeZo.Vchasno.Send record.Rejected",
                    "JalmeZo.Vchasno.Send record.Awaiting signature"
                };
            }
        }

        /// <summary>
        /// GetCategoryAttributeNames
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// For reporting bugs
        /// </summary>
        public string URL
        {
            get
            {
                return "https://product.example/";
            }
        }

        /// <summary>
        /// Built from the form's type and not from this info class, so it matches
        /// SendRecordBaseForm.UniqueName exactly.
        /// </summary>
        public static readonly string UniqueName = typeof(SendRecordBaseForm).FullName;

        /// <summary>
        /// IAction Handler
        /// </summary>
        public ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                // The base properties-control actions are listed first, and this form's two
                // actions are appended after them. Because ActionPerform calls the base for every
                // name, both kinds of action are handled.
                List<IActionInfo> allActionInfos = new List<IActionInfo>();
                allActionInfos.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                #region Add signature
                // Registers add-signature under the same name string the form looks up. It uses
                // the add-signature resource text for both text arguments and places the action
                // under the file menu name.
                ActionInfo ai = new ActionInfo(SendRecordBaseForm.ActionAddSignature, Resource.AddSignatureText, Resource.AddSignatureText, Resource.ImageAddSignature, 1, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 1);
                allActionInfos.Add(ai);
                #endregion

                #region Reject
                // Registers reject in the same way with its own resource text and image. It
                // differs from add-signature in its numeric arguments and in the boolean passed
                // just before the shortcut.
                ActionInfo ai2 = new ActionInfo(SendRecordBaseForm.ActionRejectName, Resource.RejectDocument, Resource.RejectDocument, Resource.ImageRejectDocument, 2, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 2);
                allActionInfos.Add(ai2);
                #endregion

                return allActionInfos.ToArray();
            }
        }

    }
}
