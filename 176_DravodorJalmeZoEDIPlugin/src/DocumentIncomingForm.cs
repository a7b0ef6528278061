/*
 * Shows the EDI properties of an incoming document and lets the user approve or reject it. On
 * activation it clears its read-only fields and hides them, reads the document's attributes
 * through ObjectHolder, fills the fields and builds one status line. Only then does it show either
 * the EDI fields or a "not from EDI" label. That choice rests on _DocumentHasEDIProps, a flag that
 * ActivateRoutine sets and that _UpdateControls and UpdateActionsButtons both read. Approve and
 * reject each save the object first, then get an IDocumentAcceptanceClient from the "EDI" external
 * module and pass the document id to AcceptOrRejectOnClient. Approval stays on the form and
 * refreshes it; rejection closes the window that hosts it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI;
using Dravodor.JalmeZo.EDI.Plugin.Send;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using SignOnClient = Dravodor.JalmeZo.EDI.Plugin.Send.SignOnClient;
namespace Dravodor.JalmeZo.EDI.Plugin
{
    //--------------------------------
    [Browsable(false)]
    [ToolboxItem(false)]
    public class DocumentIncomingForm : BasePropertiesControl
    {
        /// <summary>
        /// True once any of template code, template owner code, result file name or receipt file
        /// name exists on the document. The signature-time and rejection-time attributes never set
        /// it. It decides which controls and actions are visible.
        /// </summary>
        private bool _DocumentHasEDIProps;

        /// <summary>
        /// Built from the type's full name, so it equals the UniqueName that
        /// DocumentIncomingFormInfo registers for this form.
        /// </summary>
        public static string UniqueName = typeof(DocumentIncomingForm).FullName;

        /// <summary>
        /// ActionPerform matches incoming action names against this constant, and
        /// DocumentIncomingFormInfo uses it to build the reject entry, so the two must stay the
        /// same.
        /// </summary>
        public static string ActionRejectName = "RejectEDI";

        /// <summary>
        /// Shared the same way with the approve entry in DocumentIncomingFormInfo.
        /// </summary>
        public static string ActionApproveName = "ApproveEDI";
        //--------------------------------
        public DocumentIncomingForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return DocumentIncomingForm.UniqueName;
            }
        }

        /// <summary>
        /// The getter always returns the Ptah icon resource, and the empty setter drops any value
        /// assigned to it.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return Resource.icon_Ptah;
            }
            set
            {
            }
        }
        //--------------------------------
        protected override void ActivateRoutine()
        {
            // The fields and the flag are reset before anything is read, so when an attribute is
            // missing nothing from a previously shown document is left behind.
            _TextBoxTemplateCode.Text = String.Empty;
            _TextBoxEDRPOUTemplateOwner.Text = String.Empty;
            _TextBoxFileName.Text = String.Empty;
            _TextBoxReceiptFileName.Text = String.Empty;
            _DocumentHasEDIProps = false;

            // Everything is hidden while the attributes are read; the final visibility is set at
            // the end once the flag is known.
            _UpdateControls(true);

            base.ActivateRoutine();

            // Each attribute is used only when its holder is non-null and Exists; otherwise its
            // field stays empty and the flag is left unchanged.
            IObjectPropertyHolder charCode = ObjectHolder[DocumentIncoming.Attributes.CharCode.Tag];

            if (charCode != null && charCode.Exists)
            {
                _TextBoxTemplateCode.Text = charCode.StringValue;
                _DocumentHasEDIProps = true;
            }

            IObjectPropertyHolder tmplOwnerCode = ObjectHolder[DocumentIncoming.Attributes.TmplOwnerCode.Tag];

            if (tmplOwnerCode != null && tmplOwnerCode.Exists)
            {
                _TextBoxEDRPOUTemplateOwner.Text = tmplOwnerCode.StringValue;
                _DocumentHasEDIProps = true;
            }

            // Set only when the receipt file name exists; it is used only when neither a signature
            // time nor a rejection time is present, to choose between the approved and awaiting
            // texts.
            bool sentReceiptRecord = false;

            IObjectPropertyHolder resultUniqueFileName =
                ObjectHolder[DocumentIncoming.Attributes.ResultUniqueFileName.Tag];

            if (resultUniqueFileName != null && resultUniqueFileName.Exists)
            {
                _TextBoxFileName.Text = resultUniqueFileName.StringValue;
                _DocumentHasEDIProps = true;
            }

            IObjectPropertyHolder fileNameSentReceipt =
                ObjectHolder[DocumentIncoming.Attributes.FileNameSentReceipt.Tag];

            if (fileNameSentReceipt != null && fileNameSentReceipt.Exists)
            {
                _TextBoxReceiptFileName.Text = fileNameSentReceipt.StringValue;
                _DocumentHasEDIProps = true;
                sentReceiptRecord = true;
            }

            // The status line is chosen in a fixed order: signature sent, then rejected, then
            // approved, then awaiting signature. A document with both a rejection time and a
            // receipt file name therefore shows the rejected text.
            IObjectPropertyHolder timeSendingDigitalSignature =
                ObjectHolder[DocumentIncoming.Attributes.TimeSendingDigitalSignature.Tag];

            if (timeSendingDigitalSignature != null && timeSendingDigitalSignature.Exists)
            {
                String digSignatureTime = timeSendingDigitalSignature.DateValue.ToString();
                // Stays empty when no employee attribute exists, and the format call still runs
                // with the empty name.
                string digSignatureEmployee = String.Empty;

                IObjectPropertyHolder employeeWhoSentDigitalSignature =
                    ObjectHolder[DocumentIncoming.Attributes.EmployeeWhoSentDigitalSignature.Tag];

                if (employeeWhoSentDigitalSignature != null && employeeWhoSentDigitalSignature.Exists)
                {
                    // The cast throws InvalidCastException if ObjectHolder does not implement
                    // ISessionHolder; the display name comes from the session using the
                    // attribute's OID.
                    digSignatureEmployee = ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(employeeWhoSentDigitalSignature.OID);
                }

                _InfoLabel.Text = String.Format(Resource.DigitalSignaturesSendedText, digSignatureTime,
                    digSignatureEmployee);
            }
            else
            {
                IObjectPropertyHolder documentRejection =
                    ObjectHolder[DocumentIncoming.Attributes.TimeDocumentRejection.Tag];

                if (documentRejection != null && documentRejection.Exists)
                {
                    string rejectionTime = documentRejection.DateValue.ToString();
                    // Time, employee and comment each default to empty, so a missing employee or
                    // comment still produces a rejected message.
                    string rejectionText = String.Empty;

                    string rejectionEmployee = String.Empty;

                    IObjectPropertyHolder rejectDocumentEmployee =
                    ObjectHolder[DocumentIncoming.Attributes.EmployeeWhoRejectedDocument.Tag];

                    if (rejectDocumentEmployee != null && rejectDocumentEmployee.Exists)
                    {
                        rejectionEmployee = ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(rejectDocumentEmployee.OID);
                    }

                    IObjectPropertyHolder rejectionTextHolder = ObjectHolder[
                        DocumentIncoming.Attributes.RejectionText.Tag];

                    if (rejectionTextHolder != null && rejectionTextHolder.Exists)
                    {
                        rejectionText = rejectionTextHolder.StringValue;
                    }

                    _InfoLabel.Text = String.Format(Resource.DocumentRejectedUserText, rejectionTime, rejectionEmployee, rejectionText);

                } else
                {
                    if (sentReceiptRecord)
                    {
                        _InfoLabel.Text = Resource.DocumentApprovedText;
                        
                    } else
                    {
                        _InfoLabel.Text = Resource.AwaitingYourSignatureText;
                    }
                }
            }

            // Runs last so visibility reflects the final value of the flag. For a non-EDI document
            // the status text is set but the label stays hidden.
            _UpdateControls(false);
        }
        //--------------------------------
        private void _UpdateControls(bool hideALL)
        {
            if (hideALL)
            {
                _LabelThisDocumentIsNOTFromEDI.Visible = false;
                _TextBoxTemplateCode.Visible = false;
                _TextBoxEDRPOUTemplateOwner.Visible = false;
                _LabelTemplateCode.Visible = false;
                _LabelEDRPOUTemplateOwner.Visible = false;
                _LabelFileName.Visible = false;
                _TextBoxFileName.Visible = false;
                _LabelReceiptFileName.Visible = false;
                _TextBoxReceiptFileName.Visible = false;
                _InfoPictureBox.Visible = false;
                _InfoLabel.Visible = false;
            }
            else
            {
                _LabelThisDocumentIsNOTFromEDI.Visible = !_DocumentHasEDIProps;
                _TextBoxTemplateCode.Visible = _DocumentHasEDIProps;
                _TextBoxEDRPOUTemplateOwner.Visible = _DocumentHasEDIProps;
                _LabelTemplateCode.Visible = _DocumentHasEDIProps;
                _LabelEDRPOUTemplateOwner.Visible = _DocumentHasEDIProps;
                _LabelFileName.Visible = _DocumentHasEDIProps;
                _TextBoxFileName.Visible = _DocumentHasEDIProps;
                _LabelReceiptFileName.Visible = _DocumentHasEDIProps;
                _TextBoxReceiptFileName.Visible = _DocumentHasEDIProps;
                _InfoPictureBox.Visible = _DocumentHasEDIProps;
                _InfoLabel.Visible = _DocumentHasEDIProps;
            }
        }
        //--------------------------------
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }
        //--------------------------------
        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles the action first; names other than reject and approve go only
            // to the base.
            base.ActionPerform(actionUniqueName);
            
            if (actionUniqueName == ActionRejectName)
            {
                _ActionReject_Perform();
                return;
            }

            if (actionUniqueName == ActionApproveName)
            {
                _ActionAccept_Perform();
                return;
            }
        }
        //--------------------------------
        protected override void UpdateActionsButtons()
        {
            // Both actions start visible and are hidden in two cases: the receipt file name
            // exists, meaning the document has already been answered, or the document carries no
            // EDI properties.
            base.UpdateActionsButtons();

            IAction actionReject = _FindActionByName(ActionRejectName);
            IAction actionApprove = _FindActionByName(ActionApproveName);

            actionReject.Visible = actionApprove.Visible = true;

            IObjectPropertyHolder fileNameSentReceipt =
                ObjectHolder[DocumentIncoming.Attributes.FileNameSentReceipt.Tag];

            if (fileNameSentReceipt != null && fileNameSentReceipt.Exists)
            {
                actionReject.Visible = actionApprove.Visible = false;
                return;
            }

            // This reads the flag as ActivateRoutine or an approval last left it.
            if (_DocumentHasEDIProps == false)
            {
                actionReject.Visible = actionApprove.Visible = false;
                return;
            }

        }
        //--------------------------------
        private void _ActionAccept_Perform()
        {
            try
            {
                // The object is saved before anything is sent; if the save fails nothing reaches
                // the service. With no ObjectSite the save is skipped.
                if (ObjectSite!=null && ObjectSite.SaveObject() == ActionStatus.Failed)
                {
                    return;
                }

                // The module interface is looked up by the module name "EDI" and the interface's
                // full type name. The cast throws if a different type comes back, and the using
                // block disposes the client after the call.
                using (IDocumentAcceptanceClient service =
                    (IDocumentAcceptanceClient)Session.ExternalModuleManager.GetExternalModuleInterface("EDI",
                                                                                            typeof(IDocumentAcceptanceClient).FullName))
                {
                    SignOnClient.AcceptOrRejectOnClient client =
                        new SignOnClient.AcceptOrRejectOnClient(Session);

                    client.AcceptDocument(service, ObjectHolder.Id);
                    
                }

                // This runs only after the accept call returned and the client was disposed; an
                // exception skips it and goes to the catch.
                System.Windows.Forms.MessageBox.Show(Resource.DocumentSuccessfullyApprovedText, Resource.ApproveDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The receipt attribute is read again after acceptance. If the holder now reports
                // it, the field is filled, and the UpdateActionsButtons call below hides both
                // actions. The status line is not rebuilt here.
                IObjectPropertyHolder fileNameSentReceipt =
                    ObjectHolder[DocumentIncoming.Attributes.FileNameSentReceipt.Tag];

                if (fileNameSentReceipt != null && fileNameSentReceipt.Exists)
                {
                    _TextBoxReceiptFileName.Text = fileNameSentReceipt.StringValue;
                    _DocumentHasEDIProps = true;
                }

                UpdateActionsButtons();
            }
            catch (Exception ex)
            {
                // Every failure, including a failed module lookup or cast, is shown in the error
                // dialog with its message and full text, and the form stays open.
                ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.ApproveDocument);
            }
        }
        //--------------------------------
        private void _ActionReject_Perform()
        {
            try
            {
                // The save happens before the dialog, so cancelling the dialog still leaves the
                // object saved but not rejected.
                if (ObjectSite != null && ObjectSite.SaveObject() == ActionStatus.Failed)
                {
                    return;
                }

                string rejectComment;

                using (RejectDocumentForm rejectForm = new RejectDocumentForm())
                {
                    // The font is applied before the dialog is shown, so it opens with the shared
                    // font.
                    FontApplier.ApplyFont(rejectForm);

                    if (rejectForm.ShowDialog(Parent) != DialogResult.OK)
                    {
                        return;
                    }

                    // The comment is copied out before the using block disposes the dialog.
                    rejectComment = rejectForm.RejectComment;
                }

                if (rejectComment!=null)
                {
                    // Environment.NewLine is replaced first, so "a\r\nb" becomes "a b" with one
                    // space rather than two. Any stray '\r' or '\n' left over becomes a space. A
                    // null comment passes on unchanged.
                    rejectComment = rejectComment.Replace(Environment.NewLine, " ").Replace('\r',' ').Replace('\n',' ');
                }

                // The wait cursor covers only the service call, and leaving the using block
                // restores the cursor.
                using (new SystemWaitCursor())
                {
                    _Reject(rejectComment);
                }

                MessageBox.Show(Parent, Resource.RejectDocumentDone, Resource.RejectDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                // After a successful rejection the host window is shut down only when ContextForm
                // is an IWindowForm; otherwise the panel stays open.
                IWindowForm windForm = ViewSite.ContextForm as IWindowForm;

                if (windForm != null)
                {
                    windForm.Shutdown();
                }


            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.RejectDocument);
            }
        }
        //--------------------------------
        private void _Reject(string rejectText)
        {
            // The client is obtained and disposed the same way as for approval; the document id
            // and the cleaned comment are passed to RejectDocument.
            using (IDocumentAcceptanceClient service =
                (IDocumentAcceptanceClient)Session.ExternalModuleManager.GetExternalModuleInterface("EDI",
                                                                            typeof(IDocumentAcceptanceClient).FullName))
            {
                SignOnClient.AcceptOrRejectOnClient client =
                    new SignOnClient.AcceptOrRejectOnClient(Session);

                client.RejectDocument(service, ObjectHolder.Id, rejectText);
            }
        }
        //--------------------------------
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, before the base class
            // releases the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Layout and texts come from the form's resources; the four value text boxes are set
        /// read-only, so the values are shown but cannot be edited.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentIncomingForm));
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelMain = new System.Windows.Forms.Label();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelThisDocumentIsNOTFromEDI = new System.Windows.Forms.Label();
            this._LabelTemplateCode = new System.Windows.Forms.Label();
            this._LabelEDRPOUTemplateOwner = new System.Windows.Forms.Label();
            this._TextBoxTemplateCode = new System.Windows.Forms.TextBox();
            this._TextBoxEDRPOUTemplateOwner = new System.Windows.Forms.TextBox();
            this._TextBoxFileName = new System.Windows.Forms.TextBox();
            this._LabelFileName = new System.Windows.Forms.Label();
            this._TextBoxReceiptFileName = new System.Windows.Forms.TextBox();
            this._LabelReceiptFileName = new System.Windows.Forms.Label();
            this._InfoPictureBox = new System.Windows.Forms.PictureBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Image = global::Dravodor.JalmeZo.EDI.Plugin.Resource.ptah_document;
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelThisDocumentIsNOTFromEDI
            // 
            resources.ApplyResources(this._LabelThisDocumentIsNOTFromEDI, "_LabelThisDocumentIsNOTFromEDI");
            this._LabelThisDocumentIsNOTFromEDI.Name = "_LabelThisDocumentIsNOTFromEDI";
            // 
            // _LabelTemplateCode
            // 
            resources.ApplyResources(this._LabelTemplateCode, "_LabelTemplateCode");
            this._LabelTemplateCode.Name = "_LabelTemplateCode";
            // 
            // _LabelEDRPOUTemplateOwner
            // 
            resources.ApplyResources(this._LabelEDRPOUTemplateOwner, "_LabelEDRPOUTemplateOwner");
            this._LabelEDRPOUTemplateOwner.Name = "_LabelEDRPOUTemplateOwner";
            // 
            // _TextBoxTemplateCode
            // 
            resources.ApplyResources(this._TextBoxTemplateCode, "_TextBoxTemplateCode");
            this._TextBoxTemplateCode.Name = "_TextBoxTemplateCode";
            this._TextBoxTemplateCode.ReadOnly = true;
            // 
            // _TextBoxEDRPOUTemplateOwner
            // 
            resources.ApplyResources(this._TextBoxEDRPOUTemplateOwner, "_TextBoxEDRPOUTemplateOwner");
            this._TextBoxEDRPOUTemplateOwner.Name = "_TextBoxEDRPOUTemplateOwner";
            this._TextBoxEDRPOUTemplateOwner.ReadOnly = true;
            // 
            // _TextBoxFileName
            // 
            resources.ApplyResources(this._TextBoxFileName, "_TextBoxFileName");
            this._TextBoxFileName.Name = "_TextBoxFileName";
            this._TextBoxFileName.ReadOnly = true;
            // 
            // _LabelFileName
            // 
            resources.ApplyResources(this._LabelFileName, "_LabelFileName");
            this._LabelFileName.Name = "_LabelFileName";
            // 
            // _TextBoxReceiptFileName
            // 
            resources.ApplyResources(this._TextBoxReceiptFileName, "_TextBoxReceiptFileName");
            this._TextBoxReceiptFileName.Name = "_TextBoxReceiptFileName";
            this._TextBoxReceiptFileName.ReadOnly = true;
            // 
            // _LabelReceiptFileName
            // 
            resources.ApplyResources(this._LabelReceiptFileName, "_LabelReceiptFileName");
            this._LabelReceiptFileName.Name = "_LabelReceiptFileName";
            // 
            // _InfoPictureBox
            // 
            resources.ApplyResources(this._InfoPictureBox, "_InfoPictureBox");
            this._InfoPictureBox.Name = "_InfoPictureBox";
            this._InfoPictureBox.TabStop = false;
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // DocumentIncomingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._InfoPictureBox);
            this.Controls.Add(this._TextBoxReceiptFileName);
            this.Controls.Add(this._LabelReceiptFileName);
            this.Controls.Add(this._TextBoxFileName);
            this.Controls.Add(this._LabelFileName);
            this.Controls.Add(this._TextBoxEDRPOUTemplateOwner);
            this.Controls.Add(this._TextBoxTemplateCode);
            this.Controls.Add(this._LabelEDRPOUTemplateOwner);
            this.Controls.Add(this._LabelTemplateCode);
            this.Controls.Add(this._LabelThisDocumentIsNOTFromEDI);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._PictureBox);
            this.Name = "DocumentIncomingForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.PictureBox _PictureBox;
        /// <summary>
        /// This label is visible only when the document has none of the four EDI attributes.
        /// </summary>
        private System.Windows.Forms.Label _LabelThisDocumentIsNOTFromEDI;
        private System.Windows.Forms.Label _LabelTemplateCode;
        private System.Windows.Forms.Label _LabelEDRPOUTemplateOwner;
        private System.Windows.Forms.TextBox _TextBoxTemplateCode;
        private System.Windows.Forms.TextBox _TextBoxEDRPOUTemplateOwner;
        private System.Windows.Forms.TextBox _TextBoxFileName;
        private System.Windows.Forms.Label _LabelFileName;
        private System.Windows.Forms.TextBox _TextBoxReceiptFileName;
        private System.Windows.Forms.Label _LabelReceiptFileName;
        private System.Windows.Forms.PictureBox _InfoPictureBox;
        /// <summary>
        /// This label holds the status text built in ActivateRoutine and is visible only together
        /// with the EDI fields.
        /// </summary>
        private System.Windows.Forms.Label _InfoLabel;

        #endregion
    }
    //--------------------------------
}
