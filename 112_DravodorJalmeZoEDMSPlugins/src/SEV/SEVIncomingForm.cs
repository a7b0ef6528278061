/*
 * Property panel for incoming letters that may have come through SEV. On activation it reads the
 * message and document identifiers from the object holder and shows them, or shows a not-from-SEV
 * notice instead, and it opens the duplicate dialog when the duplicate markers are set. Two
 * actions, reject and search duplicates, are routed by ActionPerform and shown or hidden by
 * UpdateActionsButtons according to registration records, IsNew and the identifiers found.
 * Resolving a duplicate copies this letter's SEV properties onto the chosen documents inside one
 * transaction. It then rejects the letter through the EDMS external module if it was unregistered,
 * and closes the hosting window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using FUIS = Dravodor.FUIS;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    [
        Browsable(false),
        ToolboxItem(false)
    ]
    public partial class SEVIncomingForm : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl, Dravodor.JalmeZo.EDMS.Plugins.SEV.Duplicates.IDuplicatesFound
    {
        #region Identification

	    /// <summary>
	    /// Set by ActivateRoutine when msg_id or document_id has a value. It is read by
	    /// _UpdateControls, by the automatic duplicate check and by UpdateActionsButtons to decide
	    /// whether Reject is offered. It stays false whenever the acknowledgement address property
	    /// has a value or is absent from the holder.
	    /// </summary>
	    private bool _DocumentHasXMLProps;

	    /// <summary>
	    /// Holds the same full type name as SEVIncomingFormInfo.UniqueName, so the form and its
	    /// info report one name through FormUniqueName.
	    /// </summary>
	    public static string UniqueName = typeof(SEVIncomingForm).FullName;

	    /// <summary>
	    /// These strings must equal the action names given to ActionInfo in SEVIncomingFormInfo,
	    /// because ActionPerform and _FindActionByName compare against them.
	    /// </summary>
	    public static string ActionRejectName = "RejectSEV";

	    public static string ActionSearchDuplicatesName = "SearchDuplicatesSEV";

	    /// <summary>
	    /// GetProperties is asked for these tags in this order, and its result is compared with
	    /// this array index by index. Reordering or removing a tag changes which property is
	    /// checked against which type. A result longer than this array would index past its end.
	    /// </summary>
	    public static DS.TPropertyTag[] SEV_TAGS = new DS.TPropertyTag[] {JalmeZo.ExternalModules.EDMS.Schema.SEV.IncomingLetterExt.Attributes.document_id.Tag, JalmeZo.ExternalModules.EDMS.Schema.SEV.IncomingLetterExt.Attributes.msg_acknow.Tag, JalmeZo.ExternalModules.EDMS.Schema.SEV.IncomingLetterExt.Attributes.msg_id.Tag, JalmeZo.ExternalModules.EDMS.Schema.SEV.IncomingLetterExt.Attributes.to_org_id.Tag, JalmeZo.ExternalModules.EDMS.Schema.SEV.IncomingLetterExt.Attributes.to_org_name.Tag, JalmeZo.ExternalModules.EDMS.Schema.SEV.IncomingLetterExt.Attributes.AcknowledgementAddress.Tag};

	    public SEVIncomingForm() {
	        InitializeComponent();
	    }

	    protected override string FormUniqueName {
	        get {
	            return UniqueName;
	        }
	    }

	    public override System.Drawing.Icon FormIcon {
	        get {
	            return Resource.icon_SEVIntegration;
	        }
	        set {
	        }
	    }
	
	    /// <summary>
	    /// Recomputed from the current object holder on every read; nothing is cached.
	    /// </summary>
	    public bool DuplicatesFound {
	        get {
	            return _DuplicatesFound();
	        }
	    }
	    #endregion

	    /// <summary>
	    /// The fields and control visibility are reset before base.ActivateRoutine runs, so values
	    /// from a previously shown object do not remain. The identifiers are read only when the
	    /// acknowledgement address property is in the holder but has no value.
	    /// </summary>
	    protected override void ActivateRoutine() {
	        _TextBoxMsgID.Text = string.Empty;
	        _TextBoxDocumentID.Text = string.Empty;
	        _DocumentHasXMLProps = false;
	        _UpdateControls(true);
	        base.ActivateRoutine();
	        var acknowlegmentProp = base.ObjectHolder[IncomingLetterExt.Attributes.AcknowledgementAddress.Tag];
	        if (acknowlegmentProp != null && acknowlegmentProp.Exists == false) {
	            var msgIDProp = base.ObjectHolder[IncomingLetterExt.Attributes.msg_id.Tag];
	            if (msgIDProp != null && msgIDProp.Exists) {
	                _TextBoxMsgID.Text = msgIDProp.StringValue;
	                _DocumentHasXMLProps = true;
	            }
	            var docIDProp = base.ObjectHolder[IncomingLetterExt.Attributes.document_id.Tag];
	            if (docIDProp != null && docIDProp.Exists) {
	                _TextBoxDocumentID.Text = docIDProp.StringValue;
	                _DocumentHasXMLProps = true;
	            }
	        }
	        // Shows either both identifier boxes with their labels or only the not-from-SEV
	        // notice, never both.
	        _UpdateControls(false);
	        // The dialog opens by itself only for a saved, unregistered letter that has at least
	        // one identifier and both duplicate markers set. _RegistrationRecordsExists throws if
	        // the registration records property is missing from the holder.
	        if (_DuplicatesFound() && _DocumentHasXMLProps && !_RegistrationRecordsExists && !IsNew && _DocumentHasXMLProps) {
	            _ShowDuplicatesDialog();
	        }
	    }

	    /// <summary>
	    /// With hideALL true, every control is hidden whatever _DocumentHasXMLProps holds. With
	    /// false, the notice and the identifier controls are shown exclusively of each other.
	    /// </summary>
	    private void _UpdateControls(bool hideALL) {
	        if (hideALL) {
	            _LabelThisDocumentIsNOTFromSEV.Visible = false;
	            _TextBoxMsgID.Visible = false;
	            _TextBoxDocumentID.Visible = false;
	            _LabelMsgID.Visible = false;
	            _LabelDocumentID.Visible = false;
	            return ;
	        }
	        _LabelThisDocumentIsNOTFromSEV.Visible = !_DocumentHasXMLProps;
	        _TextBoxMsgID.Visible = _DocumentHasXMLProps;
	        _TextBoxDocumentID.Visible = _DocumentHasXMLProps;
	        _LabelMsgID.Visible = _DocumentHasXMLProps;
	        _LabelDocumentID.Visible = _DocumentHasXMLProps;
	    }

	    /// <summary>
	    /// Returns null when no action manager is attached, and callers then treat the action as
	    /// absent.
	    /// </summary>
	    private JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(string name) {
	        if (_ActionManager == null) {
	            return null;
	        }
	        return _ActionManager.FindAction(name);
	    }

	    /// <summary>
	    /// Base handling runs first for every name. Names other than the two SEV actions get
	    /// nothing further here.
	    /// </summary>
	    public override void ActionPerform(string actionUniqueName) {
	        base.ActionPerform(actionUniqueName);
	        if (actionUniqueName == ActionRejectName) {
	            _ActionReject_Perform();
	            return ;
	        }
	        if (actionUniqueName == ActionSearchDuplicatesName) {
	            _ActionSearchDuplicates_Perform();
	            return ;
	        }
	    }

	    /// <summary>
	    /// True only when PossibleDuplicateDocument exists with a true value and
	    /// PossibleDuplicateDocumentsIDs also exists. A property missing from the holder gives
	    /// false rather than an exception.
	    /// </summary>
	    private bool _DuplicatesFound() {
	        var possibleDublicateDocumentProp = base.ObjectHolder[IncomingLetterExt.Attributes.PossibleDuplicateDocument.Tag];
	        if (possibleDublicateDocumentProp != null && possibleDublicateDocumentProp.Exists && possibleDublicateDocumentProp.BoolValue) {
	            var possibleDublicateDocumentsIDsProp = base.ObjectHolder[IncomingLetterExt.Attributes.PossibleDuplicateDocumentsIDs.Tag];
	            if (possibleDublicateDocumentsIDsProp != null && possibleDublicateDocumentsIDsProp.Exists) {
	                return true;
	            }
	        }
	        return false;
	    }

	    /// <summary>
	    /// Both actions are hidden first and then shown again when they apply. Reject is shown when
	    /// the registration records property is present without a value, the object is not new and
	    /// an identifier was found. Search duplicates is shown whenever DuplicatesFound is true. A
	    /// missing registration records property just leaves Reject hidden here.
	    /// </summary>
	    protected override void UpdateActionsButtons() {
	        base.UpdateActionsButtons();
	        var _ActionReject = _FindActionByName(ActionRejectName);
	        if (_ActionReject != null) {
	            _ActionReject.Visible = false;
	        }
	        var _ActionSearchDublicates = _FindActionByName(ActionSearchDuplicatesName);
	        if (_ActionSearchDublicates != null) {
	            _ActionSearchDublicates.Visible = false;
	        }
	        var registrationRecordsProp = base.ObjectHolder[Document.Attributes.RegistrationRecords.Tag];
	        if (registrationRecordsProp != null && registrationRecordsProp.Exists == false) if (IsNew == false) if (_DocumentHasXMLProps) if (_ActionReject != null) _ActionReject.Visible = true;
	        if (_ActionSearchDublicates != null) {
	            if (DuplicatesFound) {
	                _ActionSearchDublicates.Visible = true;
	            }
	        }
	    }

	    /// <summary>
	    /// Called from ActivateRoutine and from the Search duplicates action. Any exception,
	    /// including one thrown while copying properties, is caught at the end and shown in an
	    /// error form.
	    /// </summary>
	    private void _ShowDuplicatesDialog() {
	        try {
	            var possibleDublicateDocumentsIDsProp = base.ObjectHolder[IncomingLetterExt.Attributes.PossibleDuplicateDocumentsIDs.Tag];
	            // Without stored duplicate IDs, the user gets an information message instead of a
	            // selection dialog.
	            if (possibleDublicateDocumentsIDsProp == null || possibleDublicateDocumentsIDsProp.Exists == false) {
	                MessageBox.Show(Parent, Resource.NoDuplicatesFound, Resource.ActionSearchDuplicatesText, MessageBoxButtons.OK, MessageBoxIcon.Information);
	                return ;
	            }
	            var oldPossibleDublicateDocumentsIDsValues = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromStrings(possibleDublicateDocumentsIDsProp.StringValues);
	            // The registration state is taken before the dialog and the property writes, and
	            // it later decides whether the letter is rejected.
	            bool docuemntRegistered = _RegistrationRecordsExists;
	            using (var selectDocs = new Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.SelectDocuments.SelectDubleDocuments(ObjectHolder.Session, FormManager, oldPossibleDublicateDocumentsIDsValues, CA_IncomingLetter.CategoryId, false)) {
	                selectDocs.MainText = Resource.SEVDuplicateFixDescription;
	                selectDocs.Icon = Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.DocumentFormIcon;
	                selectDocs.StartPosition = FormStartPosition.CenterParent;
	                selectDocs.MinimizeBox = false;
	                // Cancelling the dialog ends the method with nothing changed.
	                if (selectDocs.ShowDialog() != DialogResult.OK) return ;
	                // Only the OID keys of the selected objects are used.
	                var documentVariants = Dravodor.TemplateLibrary.Sets.GetKeyArray<DS.OID, object>(selectDocs.SelectedObjects);
	                if (documentVariants != null && documentVariants.Length > 0) {
	                    var toApply = new System.Collections.Generic.List<DS.ObjectProperty>();
	                    // Reads this letter's SEV properties from the object data manager rather
	                    // than from the holder. A null result raises ObjectNotExists.
	                    var currentProps = Session.ObjectDataManager.GetProperties(base.ObjectHolder.Id, SEV_TAGS);
	                    if (currentProps == null) {
	                        throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists(DS.OIDExtensions.ToStringRepresentation(base.ObjectHolder.Id));
	                    }
	                    // Keeps each returned property whose tag type equals the type of the SEV
	                    // tag at the same index. These form the set to copy.
	                    for (int i = 0; i < currentProps.Length; i++) {
	                        if (currentProps[i].PropertyTag.Type == SEV_TAGS[i].Type) toApply.Add(currentProps[i]);
	                    }
	                    // The copies, the optional reject and the commit all run in one
	                    // transaction. When BeginTransactionIfNotExist returns null, no commit is
	                    // made here.
	                    using (var transaction = Session.TransactionManager.BeginTransactionIfNotExist()) {
	                        for (int i = 0; i < documentVariants.Length; i++) {
	                            // Each selected document is checked and written separately. An
	                            // exception on any one of them means the commit is never reached.
	                            _ApplySEVPropsToDocuments(documentVariants[i], toApply.ToArray());
	                        }
	                        // A letter that was unregistered when the dialog opened is rejected
	                        // with the duplicate-document text.
	                        if (docuemntRegistered == false) _Reject(Resource.RejectTextDuplicateDocument);
	                        if (transaction != null) transaction.Commit();
	                        // After the commit, the hosting window is closed if it is an
	                        // IWindowForm.
	                        var formToShutdown = ViewSite.ContextForm as IWindowForm;
	                        if (formToShutdown != null) formToShutdown.Shutdown();
	                    }
	                }
	            }
	        } catch (Exception exAny) {
	            Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exAny, Resource.ActionSearchDuplicatesText);
	        }
	    }

	    private void _ActionSearchDuplicates_Perform() {
	        _ShowDuplicatesDialog();
	    }

	    /// <summary>
	    /// Throws ArgumentException when there is nothing to copy, for example when none of this
	    /// letter's properties passed the type filter in _ShowDuplicatesDialog.
	    /// </summary>
	    private void _ApplySEVPropsToDocuments(DS.OID destDocument, DS.ObjectProperty[] applyProps) {
	        if (applyProps == null || applyProps.Length == 0) throw new System.ArgumentException("applyProps");
	        var objectDataManager = Session.ObjectDataManager;
	        var documentProps = objectDataManager.GetProperties(destDocument, SEV_TAGS);
	        if (documentProps == null) throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists(DS.OIDExtensions.ToStringRepresentation(destDocument));
	        // If any returned property's tag type equals the SEV tag type at the same index, the
	        // destination is refused with a message naming it, before anything is written.
	        for (int i = 0; i < documentProps.Length; i++) {
	            if (documentProps[i].PropertyTag.Type == SEV_TAGS[i].Type) {
	                var objDispName = objectDataManager.GetObjectDisplayName(destDocument);
	                throw new System.ApplicationException(string.Format(Resource.SEVPropsFoundCantApply, objDispName));
	            }
	        }
	        // The source properties are written only after every index has passed the check above.
	        objectDataManager.SetProperties(destDocument, applyProps);
	    }

	    /// <summary>
	    /// A missing registration records property raises ApplicationException here, whereas
	    /// UpdateActionsButtons treats it as a reason to hide Reject.
	    /// </summary>
	    private bool _RegistrationRecordsExists {
	        get {
	            var registrationRecordsProp = base.ObjectHolder[Document.Attributes.RegistrationRecords.Tag];
	            if (registrationRecordsProp == null) {
	                throw new System.ApplicationException("RegistrationRecords attribute not found");
	            }
	            return registrationRecordsProp.Exists;
	        }
	    }

	    /// <summary>
	    /// A registered letter cannot be rejected: the user is told so and nothing changes.
	    /// </summary>
	    private void _ActionReject_Perform() {
	        try {
	            if (_RegistrationRecordsExists) {
	                MessageBox.Show(Parent, Resource.CannotRejectRegisteredDocument, Resource.ActionRejectDocumentText, MessageBoxButtons.OK, MessageBoxIcon.Information);
	                return ;
	            }
	            string reason;
	            using (var rejectDocumentForm = new RejectDocumentForm()) {
	                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(rejectDocumentForm);
	                if (rejectDocumentForm.ShowDialog(Parent) != DialogResult.OK) return ;
	                reason = rejectDocumentForm.RejectComment;
	            }
	            // Line breaks in the comment become spaces: Environment.NewLine is replaced first,
	            // then any lone carriage return or line feed. On Windows, "a\r\nb" becomes "a b".
	            if (reason != null) reason = reason.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');
	            // The wait cursor is shown only during the reject call. The success message and
	            // window shutdown happen only if that call returns without throwing.
	            using (new Dravodor.FUIS.SystemWaitCursor()) {
	                _Reject(reason);
	            }
	            MessageBox.Show(Parent, Resource.RejectDocumentDone, Resource.ActionRejectDocumentText, MessageBoxButtons.OK, MessageBoxIcon.Information);
	            var formToShutdown = ViewSite.ContextForm as IWindowForm;
	            if (formToShutdown != null) formToShutdown.Shutdown();
	        } catch (Exception exAny) {
	            // Passes the message and the full exception text separately, where
	            // _ShowDuplicatesDialog passes the exception itself.
	            Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exAny.Message, exAny.ToString(), Resource.ActionRejectDocumentText);
	        }
	    }

	    /// <summary>
	    /// Gets the SEV manager interface of the EDMS external module by its full type name, calls
	    /// RejectDocument for the current object id, then disposes the interface.
	    /// </summary>
	    private void _Reject(string rejectText) {
	        using (var s = (ISEVManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(Dravodor.JalmeZo.ExternalModules.EDMS.SEV.ISEVManager).FullName)) s.RejectDocument(ObjectHolder.Id, rejectText);
	    }

	    protected override void Dispose(bool disposing) {
	        if (disposing && (components != null)) {
	            components.Dispose();
	        }
	        base.Dispose(disposing);
	    }
	}
}
