/*
 * Hosts a document's version journal as an in-place container form and adds a "create new version"
 * command. The form hides the standard container actions for appending or deleting references,
 * creating objects and moving to a folder. It enables the version command only when the object is
 * saved, is not registered, has version tracking on and the user may modify it. Running the
 * command first settles unsaved edits through SaveForm, then shows the create-version dialog. On
 * OK it refreshes the object, its attachments preview and the window title.
 * VersionJournalContainerFormInfo registers the form for the versioned-document category and
 * supplies its action list.
 */
namespace Dravodor.JalmeZo.Versioning.Plugin.VersionJournal {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
    using Dravodor.JalmeZo.Versioning.Plugin.Documents.Forms.NewVersionDialog;
    using Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog;
    using Dravodor.FUIS;
    using System.Configuration;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
    using Actions = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions;

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class VersionJournalContainerForm : PreviewInplaceContainerForm {
        /// <summary>
        /// Unique action name shared by the form, which matches it in UpdateActionsButtons and
        /// ActionPerform, and by the action list built in
        /// VersionJournalContainerFormInfo.ActionInfos.
        /// </summary>
        public static string ActionCreateNewVersionName = "_ActionCreateNewVersion";
        public const string UniqueName = "Dravodor.JalmeZo.EDMS.Plugins.VersionJournal.VersionJournalContainerForm";

        /// <summary>
        /// Set by Shutdown so that SaveForm stops prompting once the form is closing.
        /// </summary>
        private bool _IsShutdownFrom = false;
        /// <summary>
        /// Cached result of the modify-rights query; null means not yet asked. Shutdown clears it
        /// so a later use queries again.
        /// </summary>
        private bool? _AccessRightAllowCreateVersion = null;

        /// <summary>
        /// The version journal attribute of the object's category, or null while no object is
        /// loaded.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute {
            get {
                if (this.ObjectHolder == null) {
                    return null;
                }
                return this.ObjectHolder.Category[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Tag];
            }
        }
        /// <summary>
        /// The getter returns the plugin's version image whatever was assigned; the setter only
        /// forwards the value to the base.
        /// </summary>
        public override System.Drawing.Icon FormIcon {
            get {
                return Resources.VersionImage;
            }
            set {
                base.FormIcon = value;
            }
        }

        /// <summary>
        /// Runs the base update first, then overrides it: the unneeded container actions are hidden
        /// and the version action is enabled from IsCommandCreateNewVersionVisible. An inactive
        /// form keeps the base state. Each lookup may return null when the action manager or action
        /// is absent, so each step is guarded.
        /// </summary>
        protected override void UpdateActionsButtons() {
            base.UpdateActionsButtons();

            if (!this.Activated) {
                return;
            }
            IAction actionAppendReferences = _FindActionByName(Actions.AppendReferences);
            if (actionAppendReferences != null) {
                actionAppendReferences.Visible = false;
            }
            IAction actionDeleteObjectsReferences = _FindActionByName(Actions.DeleteObjectsReferences);
            if (actionDeleteObjectsReferences != null) {
                actionDeleteObjectsReferences.Visible = false;
            }

            IAction actionCreateObject = _FindActionByName(Actions.CreateObject);
            if (actionCreateObject != null) {
                actionCreateObject.Visible = false;
            }

            IAction actionVersion = _FindActionByName(VersionJournalContainerForm.ActionCreateNewVersionName);
            if (actionVersion != null) {
                actionVersion.Enabled = IsCommandCreateNewVersionVisible;
            }

            IAction actionMoveTo = _FindActionByName(Actions.MoveToFolder);
            if (actionMoveTo != null) {
                actionMoveTo.Visible = false;
            }
        }

        /// <summary>
        /// Returns null instead of failing when no action manager is attached yet.
        /// </summary>
        IAction _FindActionByName(string name) {
            if (this._ActionManager == null) {
                return null;
            }
            return this._ActionManager.FindAction(name);
        }

        /// <summary>
        /// The base may make these three actions visible again from the container flags, so they
        /// are hidden again after it runs. The create-version and move-to-folder actions are left
        /// to UpdateActionsButtons.
        /// </summary>
        protected override void _UpdateActionsVisibility(bool containerByObjectReferences, bool isObjectCreationInContainerAllowed) {
            base._UpdateActionsVisibility(containerByObjectReferences, isObjectCreationInContainerAllowed);
            IAction actionAppendReferences = _FindActionByName(Actions.AppendReferences);
            if (actionAppendReferences != null) {
                actionAppendReferences.Visible = false;
            }
            IAction actionDeleteObjectsReferences = _FindActionByName(Actions.DeleteObjectsReferences);
            if (actionDeleteObjectsReferences != null) {
                actionDeleteObjectsReferences.Visible = false;
            }

            IAction actionCreateObject = _FindActionByName(Actions.CreateObject);
            if (actionCreateObject != null) {
                actionCreateObject.Visible = false;
            }
        }

        private void _ActionCreateNewVersion_Perform() {
            this.CreateNewVersion();
        }

        /// <summary>
        /// Unsaved edits must be saved or discarded first: if SaveForm returns false (Cancel, or a
        /// failed save) no dialog opens. Dialog settings are loaded and saved under this form
        /// type's full name, so each subclass keeps its own. NewVersionHelper is alive only while
        /// the dialog is shown. On OK the cached properties are reset before Reload, so the reload
        /// reads the new version's data rather than cached values.
        /// </summary>
        protected virtual void CreateNewVersion() {
            using (new SystemWaitCursor()) {
                if (this.Dirty) {
                    if (!this.SaveForm()) {
                        return;
                    }
                }
                using (ICreateVersionDialog dialog = new CreateVersionDialog(this.ObjectHolder.Session)) {
                    IPersistComponentSettings persist = dialog as IPersistComponentSettings;
                    if (persist != null) {
                        persist.SaveSettings = true;
                        persist.SettingsKey = this.GetType().FullName;
                        persist.LoadComponentSettings();
                    }

                    using (var formManaged = new NewVersionHelper(dialog, ObjectHolder)) {
                        if (dialog.Form.ShowDialog(this) == DialogResult.OK) {
                            ObjectHolder.Session.CacheManager.ResetProperties(ObjectHolder.Id);
                            this.Reload();
                            ReloadAttachments();
                            var contextForm = this.ViewSite.ContextForm as IDefaultWindowForm;
                            if (contextForm != null) {
                                contextForm.Form.Text = ObjectHolder.DisplayName;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the attachments preview only when the attachments in-place form is installed
        /// and implements the attachment interface.
        /// </summary>
        private void ReloadAttachments() {
            var formView = InplaceFormCollectionContainer.GetFormView(AttachmentsInplaceForm.UniqName);

            if ((formView != null) &&
                (formView.InplaceForm is IAttachmentInplaceForm)) {
                InplaceFormCollectionContainer.ReloadAttachmentsPreview();
            }
        }

        /// <summary>
        /// Returns whether the caller may go on. Yes saves, and false is returned if the save is
        /// not Done. No reloads the object, discarding the edits, and returns true. Cancel returns
        /// false. During shutdown it returns true without asking.
        /// </summary>
        public bool SaveForm() {
            if (this._IsShutdownFrom) {
                return true;
            }
            DialogResult decision = MessageBox.Show(String.Format(SaveChangesQuestion, CurrentDisplayName), MessageBoxCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (decision == DialogResult.Cancel) {
                return false; //break action
            }

            if (decision == DialogResult.No) {
                this.Reload();
            }

            if ((decision == DialogResult.Yes) &&
                (ObjectSite.SaveObject() != ActionStatus.Done)) {
                return false; //break action
            }

            return true;
        }

        /// <summary>
        /// The flag is set before the base shutdown, so any SaveForm reached from it skips the
        /// prompt.
        /// </summary>
        public override void Shutdown() {
            this._IsShutdownFrom = true;
            this._AccessRightAllowCreateVersion = null;
            base.Shutdown();
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // _ObjectContainerControl
            // 
            this._ObjectContainerControl.Size = new System.Drawing.Size(438, 370);
            // 
            // VersionJournalContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "VersionJournalContainerForm";
            this.LoadComponentSettings();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Objects created through this form start with version tracking switched on, when the
        /// object has that attribute.
        /// </summary>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);

            if (this.IsNew) {
                var objectHolder = this.ObjectHolder;
                var objectPropertyHolder = objectHolder[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.TrackVersions.Tag];
                if (objectPropertyHolder != null) {
                    objectPropertyHolder.Value = true;
                }
            }
        }

        /// <summary>
        /// Checks run in order. A new object gives false. Existing registration records give false.
        /// A missing or absent TrackVersions value gives true with no rights check. A false value
        /// gives false. Otherwise the cached modify right decides. Example: a saved object with
        /// TrackVersions true and no registration records makes one CanIModifyObjects call, and
        /// later reads reuse the cached answer.
        /// </summary>
        protected virtual bool IsCommandCreateNewVersionVisible {
            get {
                if (this.IsNew) {
                    return false;
                }
                //prohibit versioning of registered documents
                var registrationRecordsPropertyHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag];
                if ((registrationRecordsPropertyHolder != null) &&
                    registrationRecordsPropertyHolder.Exists) {
                    return false;
                }
                var trackVersionsPropertyHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.TrackVersions.Tag];
                if ((trackVersionsPropertyHolder == null) ||
                    (!trackVersionsPropertyHolder.Exists)) {
                    return true;
                }
                if (!trackVersionsPropertyHolder.BoolValue) {
                    return false;
                }
                if (!_AccessRightAllowCreateVersion.HasValue) {
                    // The rights query takes an array of ids, so a one-element array is sent and
                    // its only result is read.
                    bool[] results = this.ObjectHolder.Session.ObjectDataManager.AccessControlManager.CanIModifyObjects(new DS.OID[] { this.ObjectHolder.Id });
                    this._AccessRightAllowCreateVersion = results[0];
                }
                return this._AccessRightAllowCreateVersion.Value;
            }
        }

        /// <summary>
        /// The listed keys, Delete and the Shift keys among them, are swallowed: returning true
        /// marks them handled, so the base never processes them. All other keys go to the base.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            switch (keyData) {
                case Keys.Delete:
                case Keys.Shift:
                case Keys.ShiftKey:
                case Keys.Shift | Keys.MButton | Keys.RButton | Keys.Back | Keys.Space:
                    break;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }

            return true; //command processed
        }

        /// <summary>
        /// The base handles the standard actions first; only the version action name triggers
        /// CreateNewVersion here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName) {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == VersionJournalContainerForm.ActionCreateNewVersionName) {
                _ActionCreateNewVersion_Perform();
                return;
            }
        }
    }

    /// <summary>
    /// Describes the form to the plugin host: it is an in-place container at normal priority. It is
    /// registered for the versioned-document category and bound to the version journal attribute.
    /// Its command list adds the create-version action.
    /// </summary>
    public class VersionJournalContainerFormInfo : IFormInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo, ICommandsInfo, IFormInfoOnlineHelp {
        #region IFormInfo Members

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context {
            get {
                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.InplaceContainer;
            }
        }

        public FormPriority Priority {
            get {
                return FormPriority.Normal;
            }
        }

        public IForm CreateInstance() {
            return new VersionJournalContainerForm();
        }

        /// <summary>
        /// Returns null rather than a copy.
        /// </summary>
        public IFormInfo Clone() {
            return null;
        }

        #endregion

        public System.Drawing.Image Icon {
            get {
                return null;
            }
        }

        #region IExtensionContextInfo Members

        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName {
            get {
                return VersionJournalContainerForm.UniqueName;
            }
        }

        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Name {
            get {
                return Resources.VersionJournalInplaceContainerFormName;
            }
        }

        public string Description {
            get {
                return Resources.VersionJournalInplaceContainerFormDescription;
            }
        }

        #endregion

        public string[] CategoryNames {
            get {
                return new[] { "JalmeZo.Business logic.Document with version" };
            }
        }

        /// <summary>
        /// Ignores categoryName and returns the version journal attribute for any category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName) {
            return new[] { Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes.VersionsJournal.Name };
        }

        public string URL {
            get {
                return "000000044DC82AF1856D4A89A82EAE430C04C7B5";
            }
        }

        #region ICommandsInfo Members

        /// <summary>
        /// Builds a new list on each read. It holds the standard container actions followed by the
        /// create-version action placed in the File menu. Its name must match
        /// ActionCreateNewVersionName, or ActionPerform will not recognise it.
        /// </summary>
        public IActionInfo[] ActionInfos {
            get {
                List<IActionInfo> actions = new List<IActionInfo>();
                actions.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos);
                var actionCreateNewVersion = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(
                    VersionJournalContainerForm.ActionCreateNewVersionName,
                    Resources.ActionCreateNewVersion, 
                    Resources.ActionCreateNewVersion,
                    Dravodor.JalmeZo.Versioning.Plugin.Resources.image_CreateNewVersion, 
                    -1, 
                    ToolStripItemDisplayStyle.Image,
                    true,
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile,
                    null);
                actions.Add(actionCreateNewVersion);

                return actions.ToArray();
            }
        }

        #endregion
    }
}
