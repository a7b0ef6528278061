/*
 * Shows and edits the contact persons list of the object held in ObjectHolder, as an inplace
 * preview container form. An Import toolbar action opens a multi-select address book dialog, and a
 * successful OK close adds the chosen objects to the contact persons field and saves the holder at
 * once. CreateObject opens a new mail user form that is prefilled from the owner, and it watches
 * the new holder until a successful server save adds it to the shared ContactPersons dictionary,
 * or until the holder is disposed. The toolbar buttons are found by their Text, so the Import
 * button is placed and removed by text matching.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DS;
using Dravodor.FUIS;
using Dravodor.JalmeZo.EDMS.Plugins.Korrespondent;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using AddressBook = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.AddressBook;

namespace Dravodor.JalmeZo.EDMS.Plugins.Korrespondent
{
    public class ContactPersonsInplaseForm : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm.PreviewInplaceContainerForm
    {
        /// <summary>
        /// Built in InitializeActionsButtons and put on the toolbar by InstallCommands. Its Enabled
        /// state is copied from the create action in UpdateActionsButtons.
        /// </summary>
        protected Dravodor.FUIS.Action _Import;
        /// <summary>
        /// Filled lazily by MailUserCategory. A failed lookup leaves it null, so the lookup runs
        /// again on the next access.
        /// </summary>
        private ICategoryDescriptionHolder _MailUserCategory;
        private System.ComponentModel.IContainer components;

        public ContactPersonsInplaseForm()
            : base()
        {
            InitializeComponent();
            // The provider already set on the control is passed into the new ColumnValueProvider,
            // which then takes its place.
            this.ObjectContainerControl.ColumnValueProvider = new ColumnValueProvider(this.ObjectContainerControl.ColumnValueProvider);
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // With no object loaded there is no container attribute. Otherwise this is the
                // attribute of the owner's contact persons field.
                if (this.ObjectHolder == null)
                    return null;
                else
                    return this.ObjectHolder[PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS].Attribute;
            }
        }


        protected override void InitializeActionsButtons()
        {
            // Runs first because the lines below change images on actions that belong to the base
            // class.
            base.InitializeActionsButtons();
            this._Import = new Dravodor.FUIS.Action();
            this._Import.Image = Resource.userAdd1;
            this._Import.Text = Resource.ImportText;
            // UninstallCommands finds the Import button by this Text, so the text must stay unique
            // on the toolbar.
            this._Import.Description = this._Import.Text;
            this._Import.Perform += new EventHandler(_Import_Perform);
            this._ActionCreateObject.Image = Resource.UserCreate;
            this._ActionDeleteReference.Image = Resource.UserDelete;
            this._ActionOpenObject.Image = Resource.userView;
        }


        protected override void InstallCommands()
        {
            base.InstallCommands();

            ToolStripItem item = null;
            // The search is by button text, so the first item whose text equals the create
            // action's text is used.
            for (int i = 0; i < this.ToolStripProvider.MainToolStrip.Items.Count; i++)
                if (String.Equals(this.ToolStripProvider.MainToolStrip.Items[i].Text, _ActionCreateObject.Text))
                {
                    item = this.ToolStripProvider.MainToolStrip.Items[i];
                    break;
                }

            // If no match is found, item stays null, IndexOf gives -1 and Import is not added. If
            // the create button is at index 3, Import is inserted at 3 and the create button moves
            // to 4.
            int index = this.ToolStripProvider.MainToolStrip.Items.IndexOf(item);
            if (index == -1)
                return;

            this.ToolStripProvider.MainToolStrip.Items.Insert(index, this._Import.CreateToolStripButton());
        }

        protected override void UninstallCommands()
        {
            base.UninstallCommands();

            ToolStripItem item = null;
            for (int i = 0; i < this.ToolStripProvider.MainToolStrip.Items.Count; i++)
                if (String.Equals(this.ToolStripProvider.MainToolStrip.Items[i].Text, _Import.Text))
                {
                    item = this.ToolStripProvider.MainToolStrip.Items[i];
                    break;
                }

            // Removes the first toolbar item whose text matches Import, which is the button added
            // in InstallCommands.
            this.ToolStripProvider.MainToolStrip.Items.Remove(item);
        }


        void _Import_Perform(object sender, EventArgs e)
        {
            // The wait cursor covers the whole dialog lifetime, including ShowDialog.
            using (new SystemWaitCursor())
            {
                using (AddressesSelectForm addressesSelectForm = new AddressesSelectForm(((ISessionHolder)this.ObjectHolder).Session, this.ObjectSite, ((ISessionHolder)this.ObjectHolder).Session.ViewSite))
                {
                    // Settings are keyed by this form type's full name, so every instance of this
                    // form shares one set of dialog settings. They are loaded before setup and
                    // saved after the dialog closes.
                    System.Configuration.IPersistComponentSettings componentSettings = addressesSelectForm as System.Configuration.IPersistComponentSettings;
                    if (componentSettings != null)
                    {
                        componentSettings.SettingsKey = this.GetType().FullName;
                        componentSettings.LoadComponentSettings();
                    }
                    // The additional and excluded book lists are filled before LoadAddressBooks
                    // runs.
                    SetupAddressesSelectForm(addressesSelectForm);
                    addressesSelectForm.LoadAddressBooks();
                    // The selection is applied by the FormClosing handler attached in
                    // SetupAddressesSelectForm, before ShowDialog returns.
                    addressesSelectForm.ShowDialog(this);
                    if (componentSettings != null)
                        componentSettings.SaveComponentSettings();
                }
            }
        }

        void SetupAddressesSelectForm(AddressesSelectForm addressesSelectForm)
        {
            addressesSelectForm.MultiSelect = true;
            // Looks up the acting user's private entry point and then its contacts folder, using
            // the first child each time. If either lookup is empty, only the public contacts
            // folder is added as an extra book.
            DS.OID[] oids = ((ISessionHolder)this.ObjectHolder).Session.ObjectDataManager.GetChildren(((ISessionHolder)this.ObjectHolder).Session.ActAsUserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint);
            if (oids.Length > 0)
            {
                oids = ((ISessionHolder)this.ObjectHolder).Session.ObjectDataManager.GetChildren(oids[0], RootMessagesFolder.PR_IPM_CONTACTS_OID);
                if (oids.Length > 0)
                    addressesSelectForm.AdditionalAddressBooks.Add(new AddressBookContainerInfo(oids[0], Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer));
            }
            addressesSelectForm.AdditionalAddressBooks.Add(new AddressBookContainerInfo(PublicContactsFolder.OID, ContactsFolder.Attributes.Contacts.Tag));
            // Delivery groups and the actors dictionary are left out of the dialog.
            addressesSelectForm.ExludeAddressBooks.Add(AddressBook.GroupsOfDeliveryOID);
            addressesSelectForm.ExludeAddressBooks.Add(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
            addressesSelectForm.FormCommentText = String.Empty;
            addressesSelectForm.StartPosition = FormStartPosition.CenterParent;
            // The handler is attached to this one dialog instance, which the using block disposes
            // after it closes.
            addressesSelectForm.FormClosing += new FormClosingEventHandler(addressesSelectForm_FormClosing);
        }

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            // Import is available exactly when creating an object is.
            _Import.Enabled = _ActionCreateObject.Enabled;
        }

        private void addressesSelectForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            AddressesSelectForm form = sender as AddressesSelectForm;
            if (form == null)
                return;
            // Any close other than OK, such as Cancel or the window close box, leaves the list
            // unchanged.
            if (form.DialogResult != System.Windows.Forms.DialogResult.OK)
                return;

            DS.OID[] value = form.SelectedOIDs;
            // An empty selection causes neither an add nor a save.
            if (value.Length > 0)
            {
                // Adds every selected OID to the contact persons field, then saves the owner
                // straight away rather than leaving the change pending.
                this.ObjectHolder.AddObjects(this.ObjectHolder.Category[PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS], value);
                ((ITransactiveEntity)this.ObjectHolder).SaveChanges();
            }
        }

        public override void CreateObject()
        {
            IObjectHolder createdObjectHolder = null;
            // Returns the new object's holder through createdObjectHolder. A null window means
            // nothing was opened, so no fields are set and no handlers are attached.
            IWindowForm windowForm = this.FormManager.CreateNewForm(this.ObjectHolder, this.ObjectHolder.Category[PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS], this.MailUserCategory, (IForm)null /* preferedForm*/, false /* forSpooles*/, out createdObjectHolder);
            if (windowForm == null)
                return;

            //Refs
            createdObjectHolder[EDMSMailUser.Attributes.EDMS_FIELD_KORRESPONDENT.Tag].OID = this.ObjectHolder.Id;
            //Fields
            if (this.ObjectHolder[PropertyTags.Kontragent.PR_DISPLAY_NAME].Exists)
                createdObjectHolder[MailUser.Attributes.PR_COMPANY_NAME.Tag].StringValue = this.ObjectHolder[PropertyTags.Kontragent.PR_DISPLAY_NAME].StringValue;
            // Both handlers are attached before the window opens. A successful server save or
            // Disposing detaches both, so each new contact is handled at most once.
            createdObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(createdMailUser_AfterSave);
            createdObjectHolder.Disposing += new EventHandler(createdMailUser_Disposing);
            windowForm.Show();
        }

        void createdMailUser_Disposing(object sender, EventArgs e)
        {
            // The sender is the created holder, whose two handlers were attached in CreateObject.
            IObjectHolder objectHolder = sender as IObjectHolder;
            objectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(createdMailUser_AfterSave);
            objectHolder.Disposing -= new EventHandler(createdMailUser_Disposing);
        }

        /// <summary>
        /// Both handlers stay attached until a successful save to the server, which detaches them
        /// and adds the contact to the shared contact persons list.
        /// </summary>
        void createdMailUser_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            IObjectHolder objectHolder = sender as IObjectHolder;
            // Local saves and failed saves are ignored, and the handlers stay attached so a later
            // server save can still register the contact.
            if (!(e.SavingToServer && e.Succeeded))
                return;
            objectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(createdMailUser_AfterSave);
            objectHolder.Disposing -= new EventHandler(createdMailUser_Disposing);

            ((ISessionHolder)objectHolder).Session.ObjectDataManager.AddChild(Dictionaries.ContactPersons, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, objectHolder.Id);
        }

        ICategoryDescriptionHolder MailUserCategory
        {
            get
            {
                // Returns the cached category when an earlier lookup succeeded.
                if (_MailUserCategory != null) return _MailUserCategory;

                ICategoryDescriptionHolder[] categories;
                categories = ((ISessionHolder)this.ObjectHolder).Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.EDMS.Messaging.Mail user" });
                // Exactly one non-null match is required. Zero or several matches return null
                // without caching, and that null is then passed to CreateNewForm.
                if (categories == null || categories.Length != 1 || categories[0] == null) return null;
                _MailUserCategory = categories[0];

                return _MailUserCategory;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components is the container created in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the components container that Dispose releases, and sets font-based autoscaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
