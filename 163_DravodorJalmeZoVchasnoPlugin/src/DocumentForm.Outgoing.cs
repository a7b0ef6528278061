/*
 * Shows an outgoing document's send records in a grid and adds a Send action that pushes one
 * attached file to the external "Vchasno" module. LoadView moves itself onto the UI thread and
 * then builds the columns. The columns need four categories, which are looked up once and kept in
 * fields. The Send routine saves the object, checks the current user's settings and keeps
 * attachments of at most 5 MiB. It then takes the multilateral path if the document has side
 * records, or the single-correspondent path if not. On either path a parameter dialog runs before
 * the send manager is called. Standard container actions are hidden, and delete and move-to-folder
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using SortOrder = System.Windows.Forms.SortOrder;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using ObjectWithAttachedFile = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;
using Multiside = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;


namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    /// <summary>
    /// Hidden from the designer toolbox and the property browser, so the form is only created
    /// through its form info.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class DocumentFormOutgoing : PreviewInplaceContainerForm
    {
        /// <summary>
        /// Returned by FormUniqueName. DocumentFormOutgoingInfo builds the same string from the
        /// same type, so both sides agree without referencing each other.
        /// </summary>
        public static string UniqueName = typeof(DocumentFormOutgoing).FullName;
        /// <summary>
        /// This exact string is registered as the toolbar action in DocumentFormOutgoingInfo and
        /// compared in ActionPerform. Changing it on one side only leaves the button without a
        /// handler.
        /// </summary>
        public static string ActionSendName = "Vchasno.Plugin.DocumentFormOutgoing.Send";

        /// <summary>
        /// Filled together by _LoadCategory. They stay null until all four categories resolve in a
        /// single lookup.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryObject;
        private ICategoryDescriptionHolder _CategorySystem;
        private ICategoryDescriptionHolder _CategoryMessage;
        private ICategoryDescriptionHolder _CategorySendRecordBase;

        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Points the base container at the object category's SendRecords attribute, which is the
        /// collection shown in the grid. It is null while no object is bound.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                    return null;
                return ObjectHolder.Category[DocumentOutgoing.Attributes.SendRecords.Tag];
            }
        }

        protected override String FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// When called from a worker thread, the method re-invokes itself on the UI thread and
        /// returns. This way the columns are only ever built on the thread that owns the grid.
        /// </summary>
        protected override void LoadView()
        {
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(delegate()
                {
                    LoadView();
                }));
                return;
            }

            this._InitializeColumns();
        }

        /// <summary>
        /// Left empty on purpose, so no column layout is saved. LoadView rebuilds the fixed layout
        /// every time.
        /// </summary>
        protected override void SaveView()
        {
        }

        /// <summary>
        /// Clears the columns first, so a repeated load does not duplicate them. If a required
        /// category is missing, the grid is left with no columns at all. The Message category is
        /// not needed here.
        /// </summary>
        private void _InitializeColumns()
        {
            ObjectContainerView.Columns.Clear();

            _LoadCategory();
            if (_CategoryObject == null || _CategorySystem == null || _CategorySendRecordBase == null)
                return;

           
            ObjectContainerView.Columns.Add(_CategorySystem[PropertyTags.ObjectCategoryOID], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategoryObject[PropertyTags.DisplayName], typeof(DataGridViewTextBoxColumn));
            // Only the file column sizes itself to the displayed cells. The other columns keep the
            // grid's default sizing.
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.FileToSend.Tag], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.RecipientEdrpou.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.RecipientEmail.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.IsMultilateral.Tag], typeof(DataGridViewCheckBoxColumn));

            // The send-date column handle is kept because the sort after the last column refers to
            // it.
            IDataGridViewFieldSettings sendDate = ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.SendDate.Tag], typeof(DataGridViewTextBoxColumn));

            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.DeliveredDate.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.AcceptDate.Tag], typeof(DataGridViewTextBoxColumn));
            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.RejectDate.Tag], typeof(DataGridViewTextBoxColumn));

            ObjectContainerView.Columns.Add(_CategorySendRecordBase[BaseRecord.Attributes.ErrorText.Tag], typeof(DataGridViewTextBoxColumn));

            // Sorts descending by send date, so the most recent send attempt appears at the top.
            ObjectContainerView.Sort(new IDataGridViewFieldSettings[] { sendDate }, new SortOrder[] { SortOrder.Descending });
        }

        /// <summary>
        /// Runs a lookup only while at least one cached category is null. After a successful
        /// lookup, later calls return at once. The indices 0 to 3 follow the order of the requested
        /// names.
        /// </summary>
        private void _LoadCategory()
        {
            if (_CategoryObject == null || _CategorySystem == null || _CategoryMessage == null || _CategorySendRecordBase == null)
            {
                ICategoryDescriptionHolder[] findedCategories = ObjectHolder.Session.CategoriesManager.FindCategories(
                    new string[] { "JalmeZo.System.Object",
                        "JalmeZo.System.Category",
                        Message.CategoryName,
                        "JalmeZo.Vchasno.Send record.Base" }
                     );

                // All four categories must resolve. Otherwise nothing is assigned, and the column
                // setup that follows is skipped.
                if (!(findedCategories.Length == 4 && findedCategories[0] != null && findedCategories[1] != null && findedCategories[2] != null && findedCategories[3] != null))
                    return;

                _CategoryObject = findedCategories[0];
                _CategorySystem = findedCategories[1];
                _CategoryMessage = findedCategories[2];
                _CategorySendRecordBase = findedCategories[3];
            }
        }

        /// <summary>
        /// Together with DeleteAllowed and the empty delete override, this keeps send records from
        /// being removed through the form.
        /// </summary>
        protected override bool _DeleteNotAllowed
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The base runs first, so the visibility set below overrides whatever the base decided on
        /// each refresh. Each action is null-checked because it may not be registered, or the
        /// action manager may be absent.
        /// </summary>
        protected override void UpdateActionsButtons()
        {            
            base.UpdateActionsButtons();

            IAction actionSend = _FindActionByName(DocumentFormOutgoing.ActionSendName);
            if (actionSend != null)
                actionSend.Visible = true;

            // Both hidden and disabled, so a keyboard shortcut cannot trigger the action either.
            IAction actionEyeObject = _FindActionByName(InplaceForm.Actions.OpenObjects);
            if (actionEyeObject != null)
            {
                actionEyeObject.Visible = false;
                actionEyeObject.Enabled = false;
            }

            IAction actionNewObject = _FindActionByName(InplaceForm.Actions.CreateObject);
            if (actionNewObject != null)
            {
                actionNewObject.Visible = false;
                actionNewObject.Enabled = false;
            }

            IAction actionShowPreviewBottom = _FindActionByName(InplaceForm.Actions.ShowPreviewBottom);
            // The chained assignment sets Enabled to false first and then copies that false into
            // Visible.
            if (actionShowPreviewBottom != null)
                actionShowPreviewBottom.Visible = actionShowPreviewBottom.Enabled = false;


            IAction actionShowPreviewRight = _FindActionByName(InplaceForm.Actions.ShowPreviewRight);
            if (actionShowPreviewRight != null)
                actionShowPreviewRight.Visible =  actionShowPreviewRight.Enabled = false;


            IAction actionHidePreview = _FindActionByName(InplaceForm.Actions.HidePreview);
            if (actionHidePreview != null)
                actionHidePreview.Visible = actionHidePreview.Enabled = false;

            IAction actionMoveToFolder = _FindActionByName(InplaceForm.Actions.MoveToFolder);
            if (actionMoveToFolder != null)
                actionMoveToFolder.Visible = false;

            IAction actionHyperlink = _FindActionByName(InplaceForm.Actions.AppendReferences);
            if (actionHyperlink != null)
                actionHyperlink.Visible = false;

            IAction actionSetUnreadFlag = _FindActionByName(InplaceForm.Actions.SetUnreadFlag);
            if (actionSetUnreadFlag != null)
                actionSetUnreadFlag.Visible = false;

            IAction actionSetReadFlag = _FindActionByName(InplaceForm.Actions.SetReadFlag);
            if (actionSetReadFlag != null)
                actionSetReadFlag.Visible = false;

            // The adjust-view menu is hidden as well, which matches SaveView not saving any
            // layout.
            if (_ActionAdjustViewMenu != null)
                _ActionAdjustViewMenu.Visible = false;
        }

        /// <summary>
        /// Returns null when there is no action manager. The callers' null checks therefore cover
        /// both a missing manager and a missing action.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Ignores the requested orientation and always passes null to the base.
        /// </summary>
        protected override void ShowFormPreview(Orientation? orientation)
        {
            base.ShowFormPreview(null);
        }

        public override bool DeleteAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Empty override, so a delete request from the base has no effect on the send records.
        /// </summary>
        protected override void DoDeleteSelectedObjects(bool moveToWasteBasket, params OID[] objectOIDs)
        {
        }

        /// <summary>
        /// Empty override, so moving to a folder is a no-op; its action is also hidden above.
        /// </summary>
        protected override void DoMoveSelectedObjectsToFolder(OID destinationFolderOID, params OID[] objectOIDs)
        {
        }

        /// <summary>
        /// The order of steps matters. The save comes first so the external module reads stored
        /// data. A cancelled save (Ignored) stops silently. The settings check and the attachment
        /// checks run before any dialog. Every exception, including the validation errors thrown
        /// here, ends in the single catch at the bottom.
        /// </summary>
        private void _ActionSend_Perform()
        {
            try
            {
                if (ObjectSite.SaveObject() == ActionStatus.Ignored)    
                    return;

                _CheckUserForSettingsVchasno();

                // Collects the document's attached files. Having none is an error raised before
                // any size check.
                OID[] attachedFiles = ObjectHolder.Session.ObjectDataManager.GetChildren(ObjectHolder.Id, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag);
                if (attachedFiles == null || attachedFiles.Length == 0)
                    throw new JalmeZoException(Resource.DocNotContainAttachmentsError);

                ObjectProperty[][] properties = ObjectHolder.Session.ObjectDataManager.GetProperties(attachedFiles, new TPropertyTag[] { PropertyTags.ObjectSize });
                List<OID> possibleFilesToSend = new List<OID>();
                // The limit is 5 × 1024 × 1024 = 5,242,880 bytes. A 5,242,880-byte file is kept,
                // and a 5,242,881-byte file is dropped.
                int sizeSharePointValue = 5 * 1024 * 1024;

                // The size arrays must line up one-to-one with the attachments. If they do not, no
                // file is kept, and the too-large error below is raised.
                if (properties != null && properties.Length == attachedFiles.Length)
                {
                    for(int it = 0; it < attachedFiles.Length; it++)
                    {
                        // A file is kept only if its first returned property really is ObjectSize.
                        // Files whose size came back under another tag, or empty, are skipped like
                        // oversized ones.
                        if (properties[it] != null && properties[it].Length != 0 && properties[it][0].PropertyTag.IsEquals(PropertyTags.ObjectSize) && properties[it][0].Value.GetliVal() <= sizeSharePointValue)
                        {
                            possibleFilesToSend.Add(attachedFiles[it]);
                        }
                    }
                }

                if (possibleFilesToSend.Count == 0)
                    throw new JalmeZoException(Resource.AreTooLargeSizeError);

                // The presence of any multiside record picks the multilateral path. No records at
                // all, or a null result, falls through to the single-correspondent path.
                OID[] multisideRecords = ObjectHolder.Session.ObjectDataManager.GetChildren(ObjectHolder.Id, Multiside.Document.Attributes.Records.Tag);

                if (multisideRecords != null && multisideRecords.Length != 0)
                {
                    // A multilateral send needs at least two parties. One record is rejected, and
                    // two or more go on.
                    if (multisideRecords.Length == 1)
                        throw new JalmeZoException(Resource.SpecifyMoreCorrespondentText);

                    ObjectProperty[] properiesDoc = ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new TPropertyTag[] { DocumentOutgoing.Attributes.CategoryDocument.Tag });
                    if (properiesDoc == null || properiesDoc.Length == 0)
                        throw new JalmeZoException(Resource.FailedGetPropsDocError);

                    // The document category stays Unspecified when the returned property carries a
                    // different tag, that is, when the field is not set.
                    OID categoryDocumentOID = ApplicationServer.Converters.OID.Unspecified;
                    if (properiesDoc[0].PropertyTag.IsEquals(DocumentOutgoing.Attributes.CategoryDocument.Tag))
                        categoryDocumentOID = properiesDoc[0].Value.GetoidVal();

                    OID selectedFileOID = ApplicationServer.Converters.OID.Unspecified;
                    OID selectedCategoryOID = ApplicationServer.Converters.OID.Unspecified;

                    // The dialog receives only the files that passed the size filter, with the
                    // document's category preselected. Closing it with anything but OK ends the
                    // send without a message.
                    using (MultisideSendedParametersForm form = new MultisideSendedParametersForm(ObjectHolder.Session, possibleFilesToSend.ToArray(), categoryDocumentOID))
                    {
                        if (form.ShowDialog() != DialogResult.OK)
                            return;

                        selectedFileOID = form.SelectedFile;
                        selectedCategoryOID = form.SelectedCategoryOID;
                    }

                    using (new SystemWaitCursor())
                    {
                        // The send manager is fetched from the "Vchasno" external module on each
                        // send and disposed right after the call.
                        using (IDocumentSendManager sendManager = (IDocumentSendManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentSendManager).FullName))
                        {
                            sendManager.SendMultilateralDocument(ObjectHolder.Id, selectedFileOID, selectedCategoryOID);
                        }
                    }
                }
                else
                {
                    // The two requested properties are read by position. Index 0 is the
                    // correspondent and index 1 is the category, so their order here must match
                    // the indexing below.
                    ObjectProperty[] properties2 = ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new TPropertyTag[] { EDMSSchema.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT, DocumentOutgoing.Attributes.CategoryDocument.Tag });

                    if (properties2 == null || properties2.Length != 2)
                        throw new JalmeZoException(Resource.FailedGetPropsDocError);

                    // An unset correspondent shows up as a mismatched tag rather than as a missing
                    // entry, so it is detected by comparing tags.
                    if (!properties2[0].PropertyTag.IsEquals(EDMSSchema.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT))
                        throw new JalmeZoException(Resource.CorrespondentNotSelectedError);

                    OID korrespondentOID = properties2[0].Value.GetoidVal();

                    // Positions 0 to 2 are the identification code, the Vchasno mailbox and the
                    // general e-mail address. The checks below index them in this order.
                    ObjectProperty[] korrespondentProperties = ObjectHolder.Session.ObjectDataManager.GetProperties(korrespondentOID,
                        new TPropertyTag[] { EDMSSchema.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, Kontragent.Attributes.MailboxForVchasno.Tag, EDMSSchema.Kontragent.PR_EMAIL_ADDRESS });

                    if (korrespondentProperties == null || korrespondentProperties.Length != 3)
                        throw new JalmeZoException(String.Format(Resource.FailedGetPropsCorrError, ObjectHolder.Session.GetObjectDisplayName(korrespondentOID)));

                    if (!korrespondentProperties[0].PropertyTag.IsEquals(EDMSSchema.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                        throw new JalmeZoException(Resource.NotFilledCodeInCorrError);

                    String edrpou = korrespondentProperties[0].Value.GetstrVal();
                    String mailToVchasno = String.Empty;

                    // The Vchasno mailbox is preferred and the general e-mail is the fallback. For
                    // example, with no mailbox but an e-mail set, the e-mail is used. With neither
                    // set, the mailbox error is raised.
                    if (!korrespondentProperties[1].PropertyTag.IsEquals(Kontragent.Attributes.MailboxForVchasno.Tag))
                    {
                        if (!korrespondentProperties[2].PropertyTag.IsEquals(EDMSSchema.Kontragent.PR_EMAIL_ADDRESS))
                            throw new JalmeZoException(Resource.MailboxNotFilledError);

                        mailToVchasno = korrespondentProperties[2].Value.GetstrVal();
                    }
                    else
                        mailToVchasno = korrespondentProperties[1].Value.GetstrVal();


                    OID categoryDocumentOID = ApplicationServer.Converters.OID.Unspecified;
                    if (properties2[1].PropertyTag.IsEquals(DocumentOutgoing.Attributes.CategoryDocument.Tag))
                        categoryDocumentOID = properties2[1].Value.GetoidVal();


                    // These defaults hold only until the dialog returns OK, which overwrites every
                    // one of them before the send.
                    SignatureInfo[] infosSignsSelected = null;
                    OID selectedFileOID = ApplicationServer.Converters.OID.Unspecified;
                    OID selectedCategoryOID = ApplicationServer.Converters.OID.Unspecified;
                    bool signatureOfOneParty = false;

                    using (SelectSendedParametersForm form = new SelectSendedParametersForm(ObjectHolder.Session, possibleFilesToSend.ToArray(), categoryDocumentOID))
                    {
                        if (form.ShowDialog() != DialogResult.OK)
                            return;

                        selectedFileOID = form.SelectedFile;
                        infosSignsSelected = form.SelectedSigns;
                        signatureOfOneParty = form.SignatureOfOneParty;
                        selectedCategoryOID = form.SelectedCategoryOID;
                    }

                    using (new SystemWaitCursor())
                    {
                        using (IDocumentSendManager sendManager = (IDocumentSendManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentSendManager).FullName))
                        {
                           // Unlike the multilateral call, this one also passes the signatures
                           // picked in the dialog and the one-party-signature flag.
                           sendManager.Send(ObjectHolder.Id, selectedFileOID, infosSignsSelected, signatureOfOneParty, selectedCategoryOID);                                            
                        }
                    }
                }
              
                // Reached only after one of the two send calls finishes. A cancelled save or
                // dialog returns earlier, and any error jumps to the catch.
                MessageBox.Show(Parent, Resource.SendDone, Resource.SendDocument, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception exp)
            {                
               // Shows the message together with the full exception text, so validation errors and
               // module errors are reported in the same way.
               ExceptionForm.ShowException(exp.Message, exp.ToString(), Resource.SendDocument);
            }
        }

        /// <summary>
        /// Asks the external module to check the current user's settings in the department. Any
        /// exception it raises aborts the send through the caller's catch.
        /// </summary>
        private void _CheckUserForSettingsVchasno()
        {
            using (IDocumentManager documentManager = (IDocumentManager)Session.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
                documentManager.CheckCurrentUserForSettingsInDepartment();
        }

        /// <summary>
        /// The base handles the standard actions first. Only the Send name is handled here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionSendName)
            {
                this._ActionSend_Perform();                
                return;
            }
        }

        /// <summary>
        /// Disposes the designer container if one was created, then lets the base release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
