/*
 * Supplies the inplace form shown for a Kontragent's contact persons attribute, plus the info
 * class that registers it. The form wraps the grid's column value provider with
 * ColumnValueProvider and sets icons on the standard create, delete and open actions. It handles
 * two added actions: import opens an address book selection dialog whose closing handler, on OK,
 * adds the chosen objects to the contact persons attribute and saves; move opens MoveContactsForm
 * for the current object. CreateObject opens a new mail user form prefilled with a link back to
 * this object and its display name as company name. ContactPersonsInplaseFormInfo ties the form to
 * the Kontragent category and lists the actions whose names ActionPerform matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using Actions = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;
using Dravodor.JalmeZo.EDMS.Contacts.Plugin.MoveContactsWizard;
using System.ComponentModel;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Messaging;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    [Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class ContactPersonsInplaseForm : PreviewInplaceContainerForm
    {
        #region Properties

        /// <summary>
        /// These action names are used both by ActionPerform and by the ActionInfo entries in
        /// ContactPersonsInplaseFormInfo, so both rely on the same strings.
        /// </summary>
        public static string ActionImportContactsName = "ActionImportContactsName";
        public static string ActionMoveContactsName = "ActionMoveContactsName";

        /// <summary>
        /// Gives the attribute whose members the grid lists: the contact persons attribute of the
        /// shown object's category, or null while no object is attached.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                    return null;

                return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS];
            }
        }

        #endregion
        #region .ctor

        public ContactPersonsInplaseForm()
        {
            InitializeComponent();
            
            // Replaces the grid's provider with a wrapper around the current one, so standard
            // column behaviour is kept and only attribute-less columns read e-mail addresses.
            ObjectContainerControl.ColumnValueProvider = new ColumnValueProvider(ObjectContainerControl.ColumnValueProvider);
        }

        #endregion
        #region PreviewInplaceContainerForm Members

        protected override void InitializeActionsButtons()
        {
            // The base call creates the actions first; after it, each lookup can still return null
            // when there is no action manager or the action is not registered, so every one is
            // checked before its image is set.
            base.InitializeActionsButtons();

            IAction actionCreateObject = _FindActionByName(Actions.CreateObject);
            if (actionCreateObject != null)
            {
                actionCreateObject.Image = Resource.UserCreate;
            }

            IAction actionDeleteObject = _FindActionByName(Actions.DeleteObjectsReferences);
            if (actionDeleteObject != null)
            {
                actionDeleteObject.Image = Resource.UserDelete;
            }

            IAction actionOpenObject = _FindActionByName(Actions.OpenObjects);
            if (actionOpenObject != null)
            {
                actionOpenObject.Image = Resource.userView;
            }
        }

        private IAction _FindActionByName(string name)
        {
            // Without an action manager there is nothing to search, and callers treat null as
            // "action absent".
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        protected override void InstallCommands()
        {
            base.InstallCommands();

            // When there is no main tool strip, only the base command installation applies.
            if (ToolStripProvider == null || ToolStripProvider.MainToolStrip == null)
                return;

            for (int i = 0; i < ToolStripProvider.MainToolStrip.Items.Count; i++)
            {
                string toolStripItemName = string.Empty;

                IAction actionCreate = _FindActionByName(Actions.CreateObject);

                if (actionCreate != null)
                    toolStripItemName = actionCreate.Text;
            }

        }

        protected override void UninstallCommands()
        {
            base.UninstallCommands();
        }

        
        #region Import Contacts

        /// <summary>
        /// Shows the address book dialog under a wait cursor. Settings are keyed by this form
        /// type's full name and loaded before setup, then saved after the dialog closes whether or
        /// not the user confirmed. Nothing is added here: the selected contacts are added by the
        /// FormClosing handler that SetupAddressesSelectForm attaches.
        /// </summary>
        void _Import_Perform()
        {
            using (new FUIS.SystemWaitCursor())
            {
                using (AddressesSelectForm addressesSelectForm = new AddressesSelectForm(ObjectHolder.Session, ObjectSite, ObjectHolder.Session.ViewSite))
                {
                    IPersistComponentSettings settings = addressesSelectForm as IPersistComponentSettings;
                    if (settings != null)
                    {
                        settings.SettingsKey = this.GetType().FullName;
                        settings.LoadComponentSettings();
                    }

                    SetupAddressesSelectForm(addressesSelectForm);

                    addressesSelectForm.LoadAddressBooks();
                    
                    addressesSelectForm.ShowDialog(this);

                    if (settings != null)
                    {
                        settings.SaveComponentSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the dialog up for multiple selection and up to two extra address books: the acting
        /// user's private contacts folder, labelled with the user's display name, and the public
        /// contacts folder. It also hides the actors dictionary.
        /// </summary>
        private void SetupAddressesSelectForm(AddressesSelectForm addressesSelectForm)
        {
            addressesSelectForm.MultiSelect = true;

            // Only the first private entry point, and then the first contacts folder under it, are
            // used. If either lookup returns nothing, the private address book is left out,
            // although the display name has already been fetched.
            DS.OID[] privateEntryPointOIDs = ObjectHolder.Session.ObjectDataManager.GetChildren(
                ObjectHolder.Session.ActAsUserOID, ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint);
            string privateEntryPointDisplayName = ObjectHolder.Session.GetObjectsDisplayNames(
                new DS.OID[] { ObjectHolder.Session.ActAsUserOID })[0];
            if (privateEntryPointOIDs.Length > 0)
            {
                privateEntryPointOIDs = ObjectHolder.Session.ObjectDataManager.GetChildren(
                    privateEntryPointOIDs[0], RootMessagesFolder.PR_IPM_CONTACTS_OID);
                if (privateEntryPointOIDs.Length > 0)
                {
                    addressesSelectForm.AdditionalAddressBooks.Add(
                        new AddressBookContainerInfo
                        {
                            DisplayName = privateEntryPointDisplayName,
                            Object = ObjectHolder.Session.OpenObject(privateEntryPointOIDs[0]),
                            ContainerTag = ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer
                        });
                }
            }

            addressesSelectForm.AdditionalAddressBooks.Add(
                new AddressBookContainerInfo
                {
                    Object = ObjectHolder.Session.OpenObject(PublicContactsFolder.OID),
                    ContainerTag = ContactsFolder.Attributes.Contacts.Tag
                });

            addressesSelectForm.ExcludeAddressBooks.Add(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);

            addressesSelectForm.FormCommentText = string.Empty;

            addressesSelectForm.StartPosition = FormStartPosition.CenterParent;
            // The import work runs in this handler, while the dialog is closing, rather than after
            // ShowDialog returns.
            addressesSelectForm.FormClosing += new FormClosingEventHandler(addressesSelectForm_FormClosing);
        }

        /// <summary>
        /// Opens a new object form in the contact persons attribute using the mail user category.
        /// If no window is returned the method does nothing. Otherwise the new contact's
        /// correspondent field is set to this object's ID, its company name is copied from this
        /// object's display name when that property exists, and the window is shown without waiting
        /// for it.
        /// </summary>
        public override void CreateObject()
        {
            IObjectHolder newObject;
            IWindowForm window = FormManager.CreateNewForm(ObjectHolder,
                ObjectHolder.Category[PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS], MailUserCategory, null, false, out newObject);
            if (window == null)
                return;

            newObject[EDMSMailUser.Attributes.EDMS_FIELD_KORRESPONDENT.Tag].OID = this.ObjectHolder.Id;
            if (ObjectHolder[PropertyTags.Kontragent.PR_DISPLAY_NAME].Exists)
                newObject[MailUser.Attributes.PR_COMPANY_NAME.Tag].StringValue =
                    ObjectHolder[PropertyTags.Kontragent.PR_DISPLAY_NAME].StringValue;

            window.Show();


        }

        /// <summary>
        /// Acts only when the sender is the address dialog, it closed with OK and at least one
        /// object was selected. All selected OIDs are added to the contact persons attribute and
        /// saved at once. Any exception from the add or the save is shown in an error dialog
        /// captioned with this form's text, and the dialog still closes.
        /// </summary>
        private void addressesSelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AddressesSelectForm addressesSelectForm = sender as AddressesSelectForm;
            if (addressesSelectForm == null)
                return;

            if (addressesSelectForm.DialogResult != DialogResult.OK)
                return;

            DS.OID[] OIDs = addressesSelectForm.SelectedOIDs;
            if (OIDs.Length != 0)
            {
                try
                {
                    ObjectHolder.AddObjects(ObjectHolder.Category[PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS], OIDs);
                    ObjectHolder.SaveChanges();
                }
                catch (Exception ex)
                {
                    FUIS.ErrorUI.ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(ex, null), ex.ToString(), Text);
                }
            }
        }
        #endregion

        protected override void UpdateActionsButtons()
        {
            // The base call sets the standard actions' states first; the rules below depend on
            // those states.
            base.UpdateActionsButtons();


            IAction actionCreate = _FindActionByName(Actions.CreateObject);
            IAction actionImport = _FindActionByName(ActionImportContactsName);
            IAction actionMove = _FindActionByName(ActionMoveContactsName);
            IAction actionDelete = _FindActionByName(Actions.DeleteObjectsReferences);

           

            // Creating contacts is disabled while the shown object is new, and enabled otherwise.
            if (IsNew && actionCreate != null)
            {
                actionCreate.Enabled = false;
            }
            else if (actionCreate != null)
            {
                actionCreate.Enabled = true;
            }

            // Import copies the create state, so importing is also blocked for new objects; move
            // copies the delete state that the base call set.
            if (actionImport != null && actionCreate != null)
            {
                actionImport.Enabled = actionCreate.Enabled;
            }

            if (actionMove != null && actionDelete != null)
            {
                actionMove.Enabled = actionDelete.Enabled;
            }
        }

        #endregion
        #region Documents

        /// <summary>
        /// Looks the mail user category up by name once and caches it. Anything but exactly one
        /// non-null match returns null without caching, so the next access tries again;
        /// CreateObject then passes that null on to FormManager.
        /// </summary>
        private ICategoryDescriptionHolder MailUserCategory
        {
            get
            {
                if (_MailUserCategory != null)
                    return _MailUserCategory;

                ICategoryDescriptionHolder[] categories = ObjectHolder.Session.CategoriesManager.FindCategories(
                    new string[] { "JalmeZo.EDMS.Messaging.Mail user" });
                if (categories == null || categories.Length != 1 || categories[0] == null)
                    return null;

                _MailUserCategory = categories[0];
                return _MailUserCategory;
            }
        }

        private ICategoryDescriptionHolder _MailUserCategory;

        #endregion
        #region IEditor Members

        /// <summary>
        /// Hidden from designer serialization and the property grid, so the value is only assigned
        /// at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual IAttributeDescriptionHolder Attribute
        {
            get;
            set;
        }

        #endregion
        #region Move Contacts
        /// <summary>
        /// Opens the move dialog modally for the current object; the dialog is disposed when it
        /// closes.
        /// </summary>
        void _MoveContacts_Perfom()
        {
            using (MoveContactsForm form = new MoveContactsForm(ObjectHolder))
            {
                form.ShowDialog();                
            }
        }
        #endregion

        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles the standard actions first; the custom names below are then checked
            // against the same action name.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionImportContactsName)
            {
                _Import_Perform();
                return;
            }

            if (actionUniqueName == ActionMoveContactsName)
            {
                _MoveContacts_Perfom();
                return;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }

    /// <summary>
    /// Registers ContactPersonsInplaseForm as a high-priority inplace form for the contact persons
    /// attribute of the Kontragent category, and supplies its icon, names and actions.
    /// </summary>
    public class ContactPersonsInplaseFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo, ICommandsInfo
    {
        #region Properties

        /// <summary>
        /// The registration key is the form's full type name.
        /// </summary>
        public static string UniqueName = typeof(ContactPersonsInplaseForm).FullName;

        #endregion
        #region IFormInfo Members

        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Context
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace; }
        }

        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Priority
        {
            get { return FormPriority.High; }
        }

        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.CreateInstance()
        {
            return new ContactPersonsInplaseForm();
        }

        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo.Clone()
        {
            return null;
        }

        #endregion
        #region IExtensionContextInfo Members

        System.Drawing.Image Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Icon
        {
            get { return Resource.users3; }
        }

        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Name
        {
            get { return Resource.Name; }
        }

        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Description
        {
            get { return Resource.Name; }
        }

        string[] Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.CategoryNames
        {
            get
            {
                return new string[] { "Dravodor.Document.Kontragent"
                };
            }
        }

        /// <summary>
        /// The same attribute name is returned whatever category name is passed.
        /// </summary>
        string[] Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.GetCategoryAttributeNames(string categoryName)
        {
            return new string[]{
                "EDMS_FIELD_CONTACT_PERSONS"
            };
        }
        #endregion
        #region ICommandsInfo Members


        /// <summary>
        /// Builds a new list on every read: the standard inplace container actions first, then the
        /// import and move actions, both placed under the File menu. Their unique names must match
        /// the form's action name fields for ActionPerform to run them.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actionInfos = new List<IActionInfo>();


                actionInfos.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                ActionInfo actionImportContacts = new ActionInfo(
                    ContactPersonsInplaseForm.ActionImportContactsName,
                    Resource.ImportText,
                    Resource.ImportText,
                    Resource.userAdd1,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    -1);
                actionInfos.Add(actionImportContacts);
                
                ActionInfo actionMoveContacts = new ActionInfo(
                    ContactPersonsInplaseForm.ActionMoveContactsName,
                    Resource.MoveContactsText,
                    Resource.MoveContactsText,
                    Resource.image_MoveContacts,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    -1);
                actionInfos.Add(actionMoveContacts);

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
