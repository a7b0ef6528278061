/*
 * Hosts a contacts folder inside an object container view, adding contact and distribution list
 * creation, vCard import and an address book import wizard to the inherited actions. Loading or
 * initializing an object first picks the container attribute, then runs the base logic, then
 * disables the object properties view for non-administrators. ActionPerform routes action names to
 * the private handlers. The address import opens AddressesSelectForm, whose closing handler passes
 * the selected OIDs through ProcessSelection to the ImportContactsHelper created in
 * ActivateRoutine. ActivateRoutine also records whether the folder is the public contacts folder
 * and whether the acting user is an administrator, which UpdateActionsButtons uses to show or hide
 * import.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.ContactsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.VCF;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using FUIS = Dravodor.FUIS;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
	public class InplaceForm : ObjectContainerInplaceForm, IContactsInplaceForm
	{
		#region Constants
		public static string ActionCreateContactName = "_ActionCreateContact";
		public static string ActionCreateDistributionListName = "_ActionCreateDistributionList";
        /// <summary>
        /// Built from the full type name, so the value reads like
        /// "Dravodor...ContactsContainer.InplaceForm.ActionCreateButton", unlike the plain
        /// underscore names above it.
        /// </summary>
        public static string ActionCreateButtonName = UniqueName + ".ActionCreateButton";
        public static string ActionImportContactsName = UniqueName + ".ActionImportContacts";
        public static string ActionImportContactsFromVCFName = "_ActionImportContactsFromVCF";
        #endregion

        #region Private Fields
        /// <summary>
        /// Created in ActivateRoutine and cleared in Shutdown; ProcessSelection checks it for null,
        /// so an import attempted outside that window does nothing.
        /// </summary>
        protected ImportContactsHelper _ImportContactsHelper;
        private IAttributeDescriptionHolder _InplaceContainerInfoAttribute;
        private ACL[] _Acls;
        /// <summary>
        /// Both flags are set in ActivateRoutine and only decide whether the import action is
        /// visible.
        /// </summary>
        private bool _IsPublicContactsFolder;
        private bool _IsUserAdmin;
        #endregion

        #region Ctor
        public InplaceForm()
        {
        }
        #endregion

        #region Protected Properties
        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        #endregion

        #region Public Properties
        public static string UniqueName
        {
            get
            {
                return typeof(InplaceForm).FullName;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// A supplied context attribute is kept only for an existing object; a new object always
        /// takes the Contacts attribute of the contacts folder category, even when a context
        /// attribute is passed.
        /// </summary>
        protected virtual void InitializeContainerAttribute(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute)
        {
            if (contextContainerAttribute != null && !loadedObject.IsNew)
            {
                _InplaceContainerInfoAttribute = contextContainerAttribute;
                return;
            }

            ICategoryDescriptionHolder[] tempCategories = loadedObject.Session.CategoriesManager.GetCategories(
                new OID[] { Schema.ContactsFolder.Category.OID });

            // If the category lookup yields nothing, the method returns without touching the
            // field, so ContainerAttribute keeps its earlier value, which is null on first use.
            if (tempCategories == null || tempCategories.Length == 0)
                return;

            ICategoryDescriptionHolder category = tempCategories[0];

            if (category == null)
                return;

            _InplaceContainerInfoAttribute = category[ApplicationServer.Messaging.Schema.ContactsFolder.Attributes.Contacts.Name];
        }

        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            // The attribute is chosen before the base call, so ContainerAttribute already returns
            // it while base.InitNewObject runs.
            InitializeContainerAttribute(newObject, contextContainerAttribute);
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
            // Runs after the base call because it reads ObjectHolder and
            // InplaceFormCollectionContainer.
            _HideUnuseful();
        }

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            InitializeContainerAttribute(loadedObject, contextContainerAttribute);
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
            _HideUnuseful();
        }

        private void _HideUnuseful()
        {
            // IsUserInGroups returns one flag per group passed; with the single administrators
            // group, index 0 is that membership, and administrators keep the view enabled.
            if (ObjectHolder.Session.IsUserInGroups(new[] { Objects.AdministratorsGroupOID })[0])
                return;

            IInplaceFormView[] formViews = InplaceFormCollectionContainer.FindFormView(ObjectProperties.View.UniqueName);
            // The properties view may be absent from the collection, in which case nothing is
            // disabled.
            if (formViews == null || formViews.Length == 0 || formViews[0] == null)
                return;

            formViews[0].Enabled = false;
        }
        #endregion

        #region Public Properties
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                return _InplaceContainerInfoAttribute;
            }
        }


        #endregion

        #region Private methods
        /// <summary>
        /// Reads one or more .vcf files and creates one contact per file inside the current folder
        /// with a single batched server call.
        /// </summary>
        private void _ActionImportContactsFromVCF_Perform()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = ".vcf";
                dlg.Filter = "vCard(*.vcf)|*.vcf";
                dlg.Multiselect = true;

                if (dlg.ShowDialog() != DialogResult.OK || dlg.FileNames.Length == 0)
                    return;

                // The three lists are parallel: entry i of each describes the object built from
                // file i, so three selected files give three entries in each, all with this
                // folder's id and the container contents tag.
                string[] fileNames = dlg.FileNames;
                List<ObjectProperty[]> propValues = new List<ObjectProperty[]>();
                List<OID> ids = new List<OID>();
                List<TPropertyTag> propTags = new List<TPropertyTag>();

                for (int i = 0; i < fileNames.Length; i++)
                {
                    ObjectProperty[] objProperties = Parser.Parse(
                        ObjectHolder.Session.Session, fileNames[i]);

                    propValues.Add(objProperties);
                    ids.Add(ObjectHolder.Id);
                    propTags.Add(MessagesFolder.PR_CONTAINER_CONTENTS);
                }

                // Nothing is created until every file has been parsed, so the batch is built from
                // all files before the single server call.
                ObjectHolder.Session.ObjectDataManager.CreateObjects(ids.ToArray(), propTags.ToArray(), propValues.ToArray());
            }
        }

        /// <summary>
        /// Opens a modal new-object form for the category held by the folder's container contents
        /// attribute; the using block disposes the form once the dialog closes.
        /// </summary>
        private void _NewContactToolStripSplitButton_ButtonClick()
        {
            IWindowForm form;
            IObjectHolder newMessage;
            using (form = FormManager.CreateNewForm(
                ObjectHolder,
                ObjectHolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS],
                ObjectHolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS].ContainedCategory, this, false, out newMessage))
            {
                form.ShowModal();
            }
        }

		protected override void UpdateActionsButtons()
		{
			// The base update runs first and the three actions below are then forced on regardless
			// of what it decided.
			base.UpdateActionsButtons();

            IAction actionImportContacts = _FindActionByName(ActionImportContactsName);
            if (actionImportContacts != null)
            {
                actionImportContacts.Enabled = true;
            }

            IAction actionCreateButton = _FindActionByName(ActionCreateButtonName);
            if (actionCreateButton != null)
            {
                actionCreateButton.Enabled = true;
            }

            IAction actionDeleteObjectsReferences = _FindActionByName(ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
            if (actionDeleteObjectsReferences != null)
            {
                actionDeleteObjectsReferences.Enabled = true;
            }

            if (actionImportContacts != null)
            {
                // Import is hidden only in the public contacts folder for a non-administrator; any
                // other folder, or an administrator anywhere, sees it.
                actionImportContacts.Visible = !_IsPublicContactsFolder || _IsUserAdmin;
            }
		}

        /// <summary>
        /// Returns null when no action manager exists, so callers must null-check each result.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

		protected override void InstallCommands()
		{
			base.InstallCommands();

			// Without a main tool strip the method returns before fetching ACLs, leaving _Acls
			// unset.
			if (ToolStripProvider == null || ToolStripProvider.MainToolStrip == null)
				return;

			_Acls = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetEffectiveACLs(
				ObjectHolder.Id,
				new OID[] { ObjectHolder.Session.ActAsUserOID });

            ToolStripItem createObjectToolStripItem = null;
            string createObjectActionText = string.Empty;

            // The inherited create-object button is found by its visible text, since the tool
            // strip items are matched by Text rather than by action name.
            IAction createObjectAction = _FindActionByName(ObjectContainer.InplaceForm.Actions.CreateObject);
            if (createObjectAction != null)
                createObjectActionText = createObjectAction.Text;

            foreach (ToolStripItem item in ToolStripProvider.MainToolStrip.Items)
            {
                // An empty action text would match untitled items, so matching is skipped unless
                // the text is non-empty; only the first matching item is removed.
                if (!string.IsNullOrEmpty(createObjectActionText) && string.Equals(item.Text, createObjectActionText))
                {
                    createObjectToolStripItem = item;
                    break;
                }
            }

			if (createObjectToolStripItem != null)
				ToolStripProvider.MainToolStrip.Items.Remove(createObjectToolStripItem);
		}

        /// <summary>
        /// Creates a distribution list through the same container contents attribute as contacts,
        /// but with a category looked up by its name; the first category returned is used.
        /// </summary>
        private void _CreateDistributionList_Perform()
        {
            IWindowForm form;
            IObjectHolder newObject;
            using (form = FormManager.CreateNewForm(
                ObjectHolder, ObjectHolder.Category[MessagesFolder.PR_CONTAINER_CONTENTS],
                ObjectHolder.Session.CategoriesManager.FindCategories(new[] { "JalmeZo.System.Messaging.Distribution list" })[0],
                this, false, out newObject
                ))
            {
                form.ShowModal();
            }
        }

        private void _ActionImportContacts_Perform()
        {
            // if dirty then save
            IPersistObject persistence = InplaceFormCollectionContainer as IPersistObject;
            // Unsaved changes must be saved before importing; the user can cancel, and a failed
            // save also stops the import.
            if (persistence != null && persistence.Dirty && ObjectSite != null)
            {
                if (MessageBox.Show(
                    this,
                    Resources.SaveQuery,
                    Resources.InplaceFormName,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                if (ObjectSite.SaveObject() == ActionStatus.Failed)
                    return;
            }

            // The wait cursor covers building the dialog, loading address books and the dialog
            // itself, and is released when the using block ends.
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                using (AddressesSelectForm form = new AddressesSelectForm(ObjectHolder.Session, ObjectSite, new ProxyViewSite(null, ViewSite)))
                {
                    bool blockSendMessagesToInternalAddresses = false;
                    IPropertyValueHolder[] mailLibraryPropertyValues = Session.GetObjectProperties(
                        MailLibrary.LibraryMailID,
                        new[] { MailLibrary.Attributes.BlockSendMessagesToTheInternalAddressesJalmeZo.Tag });

                    // The flag defaults to false, so a missing or unset mail library property
                    // leaves every address book available.
                    if (mailLibraryPropertyValues != null)
                    {
                        IPropertyValueHolder tempProperty = mailLibraryPropertyValues[0];
                        if (tempProperty.Exists)
                            blockSendMessagesToInternalAddresses = tempProperty.Property.GetbVal();
                    }

                    if (blockSendMessagesToInternalAddresses)
                        form.ExcludeAddressBooks.Add(Objects.ActorsDictionaryOID);

                    System.Configuration.IPersistComponentSettings settings = form as System.Configuration.IPersistComponentSettings;
                    if (settings != null)
                    {
                        // Settings are keyed by the runtime type name, so a derived form stores
                        // its dialog settings separately from this one.
                        settings.SettingsKey = GetType().FullName;
                        settings.LoadComponentSettings();
                    }

                // Setup must come before LoadAddressBooks and ShowDialog, because it attaches the
                // closing handler that performs the actual import.
                SetupAddressesSelectForm(form);
                form.LoadAddressBooks();

                form.ShowDialog(this);

                    if (settings != null)
                    {
                        // Saved after the dialog closes so changes made while it was open are
                        // persisted.
                        settings.SaveComponentSettings();
                    }
                }
            }

            // The event is raised whether or not the user confirmed the dialog or anything was
            // imported.
            if (CloseFormAfterWizardFinishedWork)
                OnWizardFinishedWork();
        }

        public event EventHandler WizardFinishedWork;

        protected virtual void OnWizardFinishedWork()
        {
            if (WizardFinishedWork != null)
                WizardFinishedWork(this, EventArgs.Empty);
        }

        /// <summary>
        /// The base activation runs first; the import helper and the two flags used by
        /// UpdateActionsButtons are then set from the current ObjectHolder.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _ImportContactsHelper = new ImportContactsHelper(ObjectHolder);

            // With RunImportWizardAfterShow set, the import wizard starts automatically the next
            // time the active form changes.
            if (RunImportWizardAfterShow)
                InplaceFormCollectionContainer.ActiveFormChanged += InplaceFormCollectionContainer_ActiveFormChanged;

            _IsPublicContactsFolder = ObjectHolder.Id.IsEquals(PublicContactsFolder.OID);
            _IsUserAdmin = ObjectHolder.Session.AccessControlManager.UserManagment.IsUserInGroup(
                ObjectHolder.Session.ActAsUserOID, Objects.AdministratorsGroupOID);
        }

        private void InplaceFormCollectionContainer_ActiveFormChanged(object sender, EventArgs e)
        {
            // Unsubscribing first makes the handler fire only once, so later active form changes
            // do not reopen the wizard.
            InplaceFormCollectionContainer.ActiveFormChanged -= InplaceFormCollectionContainer_ActiveFormChanged;

            FUIS.Action action = _FindFUISActionByName(ActionImportContactsName);
            if (action != null)
                action.Do();
        }

        private FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindFUISAction(name);
        }

        public override void Shutdown()
        {
            // The base shutdown runs before the helper is cleared, so the helper still exists
            // while the base shutdown executes.
            _Acls = null;
            base.Shutdown();
            _ImportContactsHelper = null;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Overrides must call the base version, or the closing handler is never attached and
        /// confirming the dialog imports nothing.
        /// </summary>
        protected virtual void SetupAddressesSelectForm(AddressesSelectForm addressesSelectForm)
        {
            addressesSelectForm.StartPosition = FormStartPosition.CenterParent;
            addressesSelectForm.FormClosing += addressesSelectForm_FormClosing;
        }

        private void addressesSelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AddressesSelectForm form = sender as AddressesSelectForm;

            if (form == null)
                return;

            // Only an OK close imports; cancelling or closing the window just lets the dialog go.
            if (form.DialogResult != DialogResult.OK)
                return;
            
            try
            {
                OID[] oids = form.SelectedOIDs;

                if (oids != null && oids.Length > 0)
                    ProcessSelection(form, oids);
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.InplaceFormName);

                // Cancelling the close keeps the dialog open after an import error, so the user
                // keeps the current selection and can try again.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs the import under a manually driven progress form the user cannot close, owned by
        /// the address selection dialog; the helper reports through the executor passed to Import.
        /// </summary>
        protected virtual void ProcessSelection(AddressesSelectForm form, OID[] oids)
        {
            ProgressExecutor progress = new ProgressExecutor();
            progress.ManualProgress = true;
            progress.Text = Resources.Importing;
            progress.DisableUserClose = true;
            FontApplier.ApplyFont(progress.ProgressForm.Form);

            progress.ExecuteWithProgressForm(form, delegate
            {
                if (_ImportContactsHelper != null)
                    _ImportContactsHelper.Import(progress, oids);
            });
        }
        #endregion

        /// <summary>
        /// Read in ActivateRoutine, so it must be set before the form is activated to have any
        /// effect.
        /// </summary>
        public bool RunImportWizardAfterShow { get; set; }
        /// <summary>
        /// Checked after the address import dialog returns; when true, WizardFinishedWork is
        /// raised.
        /// </summary>
        public bool CloseFormAfterWizardFinishedWork { get; set; }
        public bool FormVisible { get; set; }

        public override void ActionPerform(string actionUniqueName)
        {
            // The base action handling always runs first; names not matched below get nothing
            // beyond it.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionImportContactsFromVCFName)
            {
                _ActionImportContactsFromVCF_Perform();
                return;
            }

            if (actionUniqueName == ActionImportContactsName)
            {
                _ActionImportContacts_Perform();
                return;
            }
            else if (actionUniqueName == ActionCreateButtonName)
            {
                _NewContactToolStripSplitButton_ButtonClick();
                return;
            }
            else if (actionUniqueName == ActionCreateContactName)
            {
                _NewContactToolStripSplitButton_ButtonClick();
                return;
            }
            else if (actionUniqueName == ActionCreateDistributionListName)
            {
                _CreateDistributionList_Perform();
                return;
            }
        }

        #region ProxyViewSite
        /// <summary>
        /// Forwards view site calls to the wrapped site, except ContextForm, which returns the form
        /// given to the constructor and is null for the import dialog, and search control creation,
        /// which builds its own control.
        /// </summary>
        private class ProxyViewSite : IViewSite2, IViewSite
        {
            public ProxyViewSite(IWindowForm form, IViewSite viewSite)
            {
                ViewSite = viewSite;
                Form = form;
            }

            private IWindowForm Form { get; set; }
            private IViewSite ViewSite { get; set; }

            public IForm ContextForm { get { return Form; } }

            public IInplaceFormCollectionContainer CreateInplaceFormCollectionContainer(ViewContext viewContext)
            {
                return ViewSite.CreateInplaceFormCollectionContainer(viewContext);
            }

            public IBrowserForm CreateBrowserForm()
            {
                return ViewSite.CreateBrowserForm();
            }

            public ISetupObjectACLForm CreateSetupObjectACLForm()
            {
                return ViewSite.CreateSetupObjectACLForm();
            }

            public IObjectsTree CreateObjectsTreeControl()
            {
                return ViewSite.CreateObjectsTreeControl();
            }

            public IChooseObjectDialog CreateHierarchicalChooseObjectDialog()
            {
                return ViewSite.CreateHierarchicalChooseObjectDialog();
            }

            public void GetNewObjectSite(IPersistObject persistObject, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder newObject, out IObjectSite newObjectSite)
            {
                ViewSite.GetNewObjectSite(persistObject, parentObject, containerAttribute, out newObject, out newObjectSite);
            }

            public void GetObjectSite(IPersistObject persistObject, IObjectHolder actualObject, out IObjectSite newObjectSite)
            {
                ViewSite.GetObjectSite(persistObject, actualObject, out newObjectSite);
            }

            public IBusinessLogicViewSite BusinessLogic { get { return ViewSite.BusinessLogic; } }

            public IFormManager CreateFormManager()
            {
                return ViewSite.CreateFormManager();
            }

            public IDeleterForm CreateDeleterForm()
            {
                return ViewSite.CreateDeleterForm();
            }

            public Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.ISearchControl CreateSearchControl(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.ISearchControlSite searchControlSite)
            {
                // A SearchControl is returned only when the wrapped site also implements
                // IViewSite2; otherwise no search control is offered.
                if (!(ViewSite is ObjectModel.DataRepresentation.IViewSite2))
                    return null;

                return new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchControl() { SearchControlSite = searchControlSite };
            }

            public ISelectionHelper CreateSelectionHelper()
            {
                // Selection helpers come from the wrapped site only when it implements IViewSite2;
                // any other site yields null.
                if (!(ViewSite is IViewSite2))
                    return null;

                return (ViewSite as IViewSite2).CreateSelectionHelper();
            }
        }
        #endregion
    }
}
