/*
 * Edits a document type: its name, description, library, the icons of the document and of its
 * folder type, its parent categories and its list of fields. ActivateRoutine loads the stored
 * state from the session and records it as baselines. The Dirty property compares the controls and
 * the toggle flags against those baselines. SaveRoutine either creates the type through
 * _CreateDocumentType or writes only the changed parts through _ChangeDocumentType, and
 * SaveCompleted rebuilds the default view when a step asked for it and resets every baseline. The
 * field buttons first save the owning object, then open modal editors or choosers that write field
 * objects and update the grid. ActionPerform routes toolbar actions by their unique names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.ACL;
using System.IO;
using System.Drawing.Imaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectImageControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using ActorPropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags;
using DocumentTypeSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
using String = System.String;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
	/// <summary>
	/// Property-page control for document type objects, hidden from the designer toolbox and
	/// property browser; it also persists its splitter position through IPersistComponentSettings.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public class DocumentTypeForm : BasePropertiesControl, System.Configuration.IPersistComponentSettings, IDocumentTypeForm
	{
		/// <summary>
		/// Full type name of this control, exposed as a static identifier for the form.
		/// </summary>
		public static string UniqueName = typeof(DocumentTypeForm).FullName;
		/// <summary>
		/// Action names compared against actionUniqueName in ActionPerform; the same strings are
		/// used to look the FUIS actions up so their Checked and Text state can be changed.
		/// </summary>
		public static string ActionAdvancedModeName = "_ActionAdvancedMode";
		public static string ActionSignatureRecordName = "CreateSignatureTypeRecord";
		public static string ActionSetupFieldsForCopyName = "_ActionSetupFieldsForCopy";
		public static string ActionCreateFolderThisTypeName = "CreateFolderThisType";

		/// <summary>
		/// Created with the designer components container in the constructor, so it is disposed
		/// together with that container in Dispose.
		/// </summary>
		private readonly ToolTip _ToolTip;
		/// <summary>
		/// Tag written as a true boolean property onto field attribute objects in
		/// _CreateDocumentType and in _CreateFieldsByTemplates when setPropertyDisplayName is set.
		/// </summary>
		private readonly DS.TPropertyTag _ValueRequiredTag = PropertyTag.FromUInt32(1719795723u);
		/// <summary>
		/// Baselines for DirtyName and DirtyDescription; filled from the server in
		/// _ReloadDocumnetTypeInformation and moved to the current text in SaveCompleted.
		/// </summary>
		private string _InitializedName = String.Empty;
		private string _InitializedDescription = String.Empty;
		/// <summary>
		/// Set in ActivateRoutine when it changes the auto-fill checkbox itself, so the
		/// CheckedChanged call that this raises is swallowed once instead of adding or removing
		/// fields.
		/// </summary>
		private bool _NeedSkipFirstCall;
		/// <summary>
		/// Holds the splitter distance between LoadComponentSettings and SaveComponentSettings,
		/// keyed by SettingsKey.
		/// </summary>
		private readonly Settings _Settings = new Settings();
		private readonly DS.TPropertyTag _UniqueName = PropertyTag.FromUInt32(943128607u);
		/// <summary>
		/// Owns the functions and parent-categories panes; this form reads its CategoriesOIDs, its
		/// lists of categories to add and remove, and its Dirty flag.
		/// </summary>
		private readonly DocumentTypeParentCategoryManager _DocumentTypeParentCategoryManager;
		/// <summary>
		/// Unique category name generated while creating the type in this session; the views-card
		/// action falls back to it when the holder has no UniqueName property yet. Cleared on each
		/// activation.
		/// </summary>
		private string _SelfUniqName;

		/// <summary>
		/// Context menu for the field grid whose four items mirror the field buttons and share
		/// their click handlers.
		/// </summary>
		private ContextMenuStrip _ContextMenuStrip;
		private ToolStripItem _ToolStripItemCreate;
		private ToolStripItem _ToolStripItemAdd;
		private ToolStripItem _ToolStripItemEdit;
		private ToolStripItem _ToolStripItemDelete;

		/// <summary>
		/// Current and loaded state of the folder extended-properties toggle; when they differ the
		/// form is dirty and _ChangeDocumentType adds or removes the FolderWithProperties parent.
		/// </summary>
		private bool _EnableExtendedProperties;
		private bool _EnableExtendedPropertiesOld;

		/// <summary>
		/// Old is the loaded state of the create-folder toggle, New the state after the user
		/// toggles it, and Dirty tells whether they differ.
		/// </summary>
		private bool _IsCreateFolderThisTypeOld;
		private bool _IsCreateFolderThisTypeNew;
		private bool _IsCreateFolderThisTypeDirty;

		/// <summary>
		/// Raised when the parent categories change and cleared on save and on shutdown; part of
		/// Dirty.
		/// </summary>
		private bool _DirtyFieldsPosition;
		/// <summary>
		/// Folder type of the saved document type; Unspecified until the type is loaded or created.
		/// </summary>
		private DS.OID _FolderTypeOID;
		/// <summary>
		/// Templates container view found in InstallInContainerComplete; kept read-only while the
		/// document type is still new.
		/// </summary>
		private ObjectContainerInplaceForm _TemplatesObjectContainerInplaceForm;

		public DocumentTypeForm()
		{
			// Must run first: every line below reads controls that the designer code creates.
			InitializeComponent();

			FontApplier.ApplyFont(this);

			// Tooltips are owned by the components container so Dispose releases them.
			_ToolTip = new ToolTip(components);

			// Button images and texts are set before _InitializeMenu because the context menu
			// items copy them.
			_CreateFieldButton.Image = Resources.Field_create_16;
			_AddFieldButton.Image = Resources.Field_add_16;
			_EditFieldButton.Image = Resources.Field_edit_16;
			_RemoveFieldButton.Image = Resources.Field_delete_16;

			_CreateFieldButton.Text = Resources.Create;
			_AddFieldButton.Text = Resources.Add;
			_EditFieldButton.Text = Resources.Edit;
			_RemoveFieldButton.Text = Resources.Delete;

			_DocumentToolStripMenuItem.Text = Resources.Document;
			_DocumentToolStripMenuItem.ToolTipText = Resources.IconDocumentInfo;
			_ToolStripSplitButton.ToolTipText = Resources.IconDocumentInfo;
			_FolderToolStripMenuItem.Text = Resources.Folder;
			_FolderToolStripMenuItem.ToolTipText = Resources.IconFolderInfo;

			_ToolTip.SetToolTip(_CreateFieldButton, Resources.CreateField);
			_ToolTip.SetToolTip(_AddFieldButton, Resources.AddFields);
			_ToolTip.SetToolTip(_EditFieldButton, Resources.EditField);
			_ToolTip.SetToolTip(_RemoveFieldButton, Resources.DeleteFields);
			
			// Lower bound on the control's size.
			MinimumSize = new System.Drawing.Size(570, 500);

			_InitializeMenu();

			_FunctionsGroupBox.Text = Resources.Functions;

			// The manager gets the library known at construction; _ActionAdvancedMode_Perform
			// copies LibraryOID into it again because the user can pick the library later.
			_DocumentTypeParentCategoryManager =
				new DocumentTypeParentCategoryManager(_FunctionsGroupBox, _FunctionsObjectContainerControl,
													  _ParentsGroupBox, _CategoriesSelectorControl, LibraryOID);
		}

		/// <summary>
		/// Opens the copy-setup dialog only for a document type that already exists on the server,
		/// so an unsaved new type does nothing here.
		/// </summary>
		private void _ActionSetupFieldsForCopy_Perform()
		{
			var session = ObjectHolder.Session;

			var oid = ObjectHolder.Id;
			var exist = session.ObjectDataManager.GetExistance(oid);

			if (!exist)
			{
				return;
			}

			using (var fieldsCopyCreationForm = new SetupFieldsForCopy(ObjectHolder))
			{
				fieldsCopyCreationForm.ShowDialog();
			}
		}

		/// <summary>
		/// Syncs the extended-properties action with the server: the type counts as enabled when it
		/// is or inherits from the FolderWithProperties category. Both flags are set to the same
		/// value, which clears this part of Dirty. New objects and a missing action are skipped.
		/// </summary>
		private void _UpdateActionEnableExtendedProperties()
		{
			var action = _FindFUISActionByName(StandardActionNames.ActionEnableFolderExtendedProperties);

			if(ObjectHolder == null || action == null || ObjectHolder.IsNew)
			{
				return;
			}

			var enable =
				ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(ObjectHolder.Id,
				                                                         FolderWithProperties.Category.OID);
			
			_EnableExtendedProperties = _EnableExtendedPropertiesOld = action.Checked = enable;
		}

		/// <summary>
		/// Flips the extended-properties action and remembers the new state; the stored old state
		/// is left alone so Dirty and _ChangeDocumentType see the difference. The dirty event is
		/// raised even when the action is not found.
		/// </summary>
		private void _ActionEnableExtendedProperties_Perform()
		{
			var action = _FindFUISActionByName(StandardActionNames.ActionEnableFolderExtendedProperties);
			if (action != null)
			{
				bool checkedState = action.Checked;
				_EnableExtendedProperties = action.Checked = !checkedState;
			}

			RaiseDirtyChanged(EventArgs.Empty);
		}

        /// <summary>
        /// Opens the administrative view settings for this type's folder type. The folder type OID
        /// comes from the holder or, if absent there, from a direct server read. The folder type's
        /// display name is used to find its category, whose Documents attribute is opened. If that
        /// object has acting actors, the one marked as default view (or the first) is opened
        /// modally; otherwise a new view is created in the ActingActors attribute with the
        /// attributive view category.
        /// </summary>
        private void _ActionSettingAdminView_Perform()
        {
            var folderTypeOID = OID.Unspecified;
            // The holder may lack the folder type property, so the server is asked for it only
            // when the local value is missing.
            var folderTypeOIDA = ObjectHolder[DocumentTypeSchema.Attributes.FolderType.Tag];

            if ((folderTypeOIDA != null) && (folderTypeOIDA.Exists))
            {
                folderTypeOID = folderTypeOIDA.OID;
            }
            else
            {
                var arrprop = 
                    Session.GetObjectProperties(ObjectHolder.Id, new DS.TPropertyTag[] 
                    {
                        DocumentTypeSchema.Attributes.FolderType.Tag
                    });

                if ((arrprop != null) && (arrprop.Length > 0) && arrprop[0] != null && arrprop[0].Exists)
                {
                    folderTypeOID = arrprop[0].Property.GetoidVal();
                }
            }

            // A document type without a linked folder type gets an information message and the
            // action stops.
            if(DS.OIDExtensions.IsEmptyOrUnspecified(folderTypeOID))
			{
                MessageBox.Show(Resources.NotAvailableLinkFolderTypeText,
                    Resources.ActionCreateNewAdminViewText,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
			}
            

            // Looking up the category by the folder type's display name relies on that name
            // matching a category name; with no match or no attributes the action ends silently.
            var folterTypeName = ObjectHolder.Session.GetObjectsDisplayNames(new[] { folderTypeOID })[0];

            var folderTypeCats = ObjectHolder.Session.CategoriesManager.FindCategories(new[] { folterTypeName });

            if ((folderTypeCats == null) || (folderTypeCats.Length == 0) || (folderTypeCats[0] == null) || 
                 folderTypeCats[0].Attributes == null || folderTypeCats[0].Attributes.Length == 0)
            {
                return;
            }

            // The Documents attribute of the folder type's category holds the object whose acting
            // actors are the views to configure.
            var attr = folderTypeCats[0]["Documents"];

            if (attr == null)
            {
                MessageBox.Show(string.Format(Resources.AttributeDocumentsIsMissingText, folterTypeName), Resources.ActionCreateNewAdminViewText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (var os = attr.OpenObject())
            {
                var prop = os[ActorPropertyTags.ActingActors];

                if ((prop != null) && (prop.Exists))
                {
                    // Each actor's DefaultView flag is read in one server call; actprop[i]
                    // corresponds to oids[i].
                    var oids = prop.OIDs;

                    var actprop = ObjectHolder.Session.GetObjectsProperties(oids, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag });

                    var def = OID.Unspecified;
                    // The first actor whose DefaultView flag exists and is true is taken; for
                    // example, with flags missing, false, true the third actor is chosen.
                    for (var i = 0; i < oids.Length; i++)
                    {
                        if ((actprop != null) && (actprop[i][0].Exists))
                        {
                            if (actprop[i][0].Property.GetbVal())
                            {
                                def = oids[i];
                                break;
                            }
                        }
                    }

                    // When no actor is flagged as default, the first actor is used.
                    if (DS.OIDExtensions.IsEmptyOrUnspecified(def))
                    {
                        def = oids[0];
                    }

					using (var defaultWindowForm =
						FormManager.OpenForm(ObjectHolder.Session, null, def, this, false))
					{
						defaultWindowForm.Form.StartPosition = FormStartPosition.CenterParent;
						if (defaultWindowForm == null)
						{
							throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
						}

						// In the opened window, the customize-views view, when exactly one is
						// found, gets its delete-all-user-views checkbox shown.
						var form = defaultWindowForm as IDefaultWindowForm;
						if (form != null)
						{
							var formViews = form.InplaceFormCollectionContainer.FindFormView(CustomizeViewForm.UniqueName);
							if (formViews != null && formViews.Length == 1)
							{
								var customizeViewForm = formViews[0].InplaceForm as IAdjusterViewsForm;
								if (customizeViewForm != null)
								{
									customizeViewForm.DeleteAllUserViewsCheckBoxVisible = true;
								}
							}
						}

						// Returning here means the creation branch below runs only when the
						// Documents object has no acting actors.
						defaultWindowForm.ShowModal();
						return;
					}
                } 
                
                // The ActingActors attribute is taken from the category, because the object itself
                // has no value for it at this point.
                var sprop = os.Category[ActorPropertyTags.ActingActors];

                if (sprop != null)
                {
                    // New views are created with the system attributive view category, found by
                    // its unique name.
                    var systemViewCategories =
                        ObjectHolder.Session.CategoriesManager.FindCategories(new[]
                                                 {
                                                     "JalmeZo.System.Views.Attributive view"
                                                 });

                    if ((systemViewCategories != null) && (systemViewCategories.Length > 0) && (systemViewCategories[0] != null))
                    {
						IObjectHolder objectHolder;
						// Creates a new view object in the ActingActors attribute of the Documents
						// object and shows it modally with the same delete-all checkbox setting.
						var defaultWindowForm =
							FormManager.CreateNewForm(os, sprop, systemViewCategories[0], this, false, out objectHolder);

						var form = defaultWindowForm as IDefaultWindowForm;

						if (form != null)
						{
							var formViews = form.InplaceFormCollectionContainer.FindFormView(CustomizeViewForm.UniqueName);
							if (formViews != null && formViews.Length == 1)
							{
								var customizeViewForm = formViews[0].InplaceForm as IAdjusterViewsForm;
								if (customizeViewForm != null)
								{
									customizeViewForm.DeleteAllUserViewsCheckBoxVisible = true;
								}
							}
						}
						
						defaultWindowForm.ShowModal(this);
                    }
                }
            }
        }
		
		/// <summary>
		/// Opens a new template card in the Templates attribute using this type's own category,
		/// after checking that a unique name exists, that a category with that name is found, and
		/// that it has fields. Each failed check shows a warning and returns.
		/// </summary>
		private void _ActionSettingViewsCard_Perform()
		{
            string uniqueName = null;
            // The holder's UniqueName property wins; _SelfUniqName covers a type created in this
            // session whose holder does not carry the property.
            var uniqueNameA = ObjectHolder[PropertyTags.UniqueName];

            if ((uniqueNameA == null) || (!uniqueNameA.Exists))
            {
                uniqueName = _SelfUniqName;
            }
            else
            {
                uniqueName = uniqueNameA.StringValue;
            }

            if (string.IsNullOrWhiteSpace(uniqueName))
			{
				MessageBox.Show(Parent, Resources.UniqueNameNotFound, Resources.ActionSettingViewsCardText,
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

            var cats = ObjectHolder.Session.CategoriesManager.FindCategories(new[] {uniqueName});

            if ((cats == null) || (cats.Length == 0) || (cats[0] == null))
			{
				MessageBox.Show(Parent, String.Format(Resources.CategoryWithNameNotFound, uniqueName),
								Resources.ActionSettingViewsCardText,
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

            var selectedCategory = cats[0];
            var attributes = selectedCategory.Attributes;
            
            if (attributes == null || attributes.Length == 0)
			{
				MessageBox.Show(Parent, Resources.NoFields, Resources.ActionSettingViewsCardText,
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

            // Template cards are created as children of this type's Templates attribute.
            var category = ObjectHolder.Category[DocumentTypeSchema.Attributes.Templates.Tag];
            
            IObjectHolder objectHolder;
			var defaultWindowForm =
				FormManager.CreateNewForm(ObjectHolder, category, selectedCategory, this, false, out objectHolder);

			if(defaultWindowForm == null)
			{
				return;
			}

			(defaultWindowForm as DefaultWindowForm).Shown += defaultWindowForm_Shown;
			// The Shown handler attached just before switches the new window into design mode as
			// soon as it appears.
			defaultWindowForm.ShowModal(this);
		}

		/// <summary>
		/// On first show of the template card window, personal settings are hidden, the toolbar
		/// shown and design mode entered; leaving design mode later closes the window.
		/// </summary>
		private void defaultWindowForm_Shown(object sender, EventArgs e)
		{
			var form = sender as DefaultWindowForm;
			if (form == null)
			{
				return;
			}
			form.InplaceFormCollectionContainer.FormDesignSettings.ShowPersonalSettings = false;
			form.InplaceFormCollectionContainer.ToolStripVisible = true;
			form.InplaceFormCollectionContainer.ShowDesignMode();
			form.InplaceFormCollectionContainer.DesignModeChanged += InplaceFormCollectionContainer_DesignModeChanged;
		}

		/// <summary>
		/// Closes the template card window once the user leaves design mode, asking to save changes
		/// first; entering design mode is ignored.
		/// </summary>
		private void InplaceFormCollectionContainer_DesignModeChanged(object sender, EventArgs e)
		{
			var container = sender as InplaceFormCollectionContainerControl;
			if (container == null)
			{
				return;
			}

			if (container.FormDesignMode)
			{
				return;
			}

			var form1 = container.ParentForm as IWindowForm;
			if (form1 != null)
			{
				form1.QueryShutdown(ShutdownMode.QuerySaveChanges);
				form1.Shutdown();
			}
		}

		/// <summary>
		/// Flips the create-folder action and compares it with the loaded state. For example,
		/// loaded false and toggled once gives New true and Dirty true; toggled again New is false,
		/// equal to Old, so Dirty becomes false.
		/// </summary>
		private void _ActionCreateFolderThisType_Perform()
		{
			var action = _FindFUISActionByName(ActionCreateFolderThisTypeName);
			if (action != null)
			{
				bool checkedState = action.Checked;
				_IsCreateFolderThisTypeNew = action.Checked = !checkedState;
			}

			if (!_IsCreateFolderThisTypeOld.Equals(_IsCreateFolderThisTypeNew))
			{
				_IsCreateFolderThisTypeDirty = true;
			}
			else
			{
				_IsCreateFolderThisTypeDirty = false;
			}
			

			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Refreshes action state after the base class. The extended-properties action is shown
		/// only for saved objects that are or inherit from the Folder category. The copy,
		/// views-card and admin-view actions are first disabled and then enabled only for saved
		/// objects.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			var setupFieldsForCopyAction = _FindActionByName(ActionSetupFieldsForCopyName);
			var setAsViewTemplateCardAction = _FindActionByName(StandardActionNames.ActionSettingViewsCard);
			var settingAdminView = _FindActionByName(StandardActionNames.ActionSettingAdminView);
			var enableFolderExtendedPropertiesAction =
				_FindActionByName(StandardActionNames.ActionEnableFolderExtendedProperties);

			if(enableFolderExtendedPropertiesAction != null)
			{
				enableFolderExtendedPropertiesAction.Visible = false;
				// _UpdateActionEnableExtendedProperties runs here so the action's check mark
				// reflects the server state whenever it becomes visible.
				if (ObjectHolder != null && !ObjectHolder.IsNew &&
					ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(ObjectHolder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
				{
					_UpdateActionEnableExtendedProperties();
					enableFolderExtendedPropertiesAction.Visible = true;
				}
			}
			// The remaining actions need an object, so nothing more is updated without one.
			if (ObjectHolder == null)
			{
				return;
			}
			

			if (setupFieldsForCopyAction != null)
			{
				setupFieldsForCopyAction.Enabled = false;
			}
			if (setAsViewTemplateCardAction != null)
			{
				setAsViewTemplateCardAction.Enabled = false;
			}

			if (settingAdminView != null)
			{
				settingAdminView.Enabled = false;
			}

			if (!ObjectHolder.IsNew)
			{
				if (setAsViewTemplateCardAction != null)
				{
					setAsViewTemplateCardAction.Enabled = true;
				}

				if (settingAdminView != null)
				{
					settingAdminView.Enabled = true;
				}

				if (setupFieldsForCopyAction != null)
				{
					setupFieldsForCopyAction.Enabled = true;
				}
			}

            // The views-card action is shown only when the holder's category is exactly the
            // DocumentType category, not a category derived from it.
            if(setAsViewTemplateCardAction != null)
            {
                if ((ObjectHolder != null) && (!DS.OIDExtensions.IsEquals(ObjectHolder.CategoryId, DocumentTypeSchema.Category.OID)))
                {
                    setAsViewTemplateCardAction.Visible = false;
                }
                else
                {
                    setAsViewTemplateCardAction.Visible = true;
                }
            }
		}

		/// <summary>
		/// Toggles between advanced and simple mode of the parent-categories pane; the action text
		/// names the mode the user would switch to next.
		/// </summary>
		private void _ActionAdvancedMode_Perform()
		{
			// Refreshed first because the library may have been chosen after the manager was
			// built.
			_DocumentTypeParentCategoryManager.LibraryOID = LibraryOID;
			var action = _FindFUISActionByName(ActionAdvancedModeName);

			if(action == null)
			{
				return;
			}

			action.Checked = !action.Checked;

			if(action.Checked)
			{
				action.Text = Resources.SimpleMode;
			}
			else
			{
				action.Text = Resources.AdvancedMode;
			}

			_DocumentTypeParentCategoryManager.AdvancedMode = action.Checked;
		}

		/// <summary>
		/// Builds the grid's context menu from the field buttons, so the constructor must set
		/// button texts and images before calling it. The items reuse the button click handlers, so
		/// they also save the owning object first.
		/// </summary>
		private void _InitializeMenu()
		{
			_ContextMenuStrip = new ContextMenuStrip();

			_ToolStripItemCreate = new ToolStripMenuItem();
			_ToolStripItemCreate.Text = _CreateFieldButton.Text;
			_ToolStripItemCreate.Image = _CreateFieldButton.Image;
			_ToolStripItemCreate.Click += _CreateFieldButton_Click;
			_ContextMenuStrip.Items.Add(_ToolStripItemCreate);

			_ToolStripItemAdd = new ToolStripMenuItem();
			_ToolStripItemAdd.Text = _AddFieldButton.Text;
			_ToolStripItemAdd.Image = _AddFieldButton.Image;
			_ToolStripItemAdd.Click += _AddFieldButton_Click;
			_ContextMenuStrip.Items.Add(_ToolStripItemAdd);

			_ToolStripItemEdit = new ToolStripMenuItem();
			_ToolStripItemEdit.Text = _EditFieldButton.Text;
			_ToolStripItemEdit.Image = _EditFieldButton.Image;
			_ToolStripItemEdit.Click += _EditFieldButton_Click;
			_ContextMenuStrip.Items.Add(_ToolStripItemEdit);

			_ToolStripItemDelete = new ToolStripMenuItem();
			_ToolStripItemDelete.Text = _RemoveFieldButton.Text;
			_ToolStripItemDelete.Image = _RemoveFieldButton.Image;
			_ToolStripItemDelete.Click += _RemoveFieldButton_Click;
			_ContextMenuStrip.Items.Add(_ToolStripItemDelete);

			_ContextMenuStrip.Opening += _ContextMenuStrip_Opening;
		}

		/// <summary>
		/// Item states are copied from the buttons each time the menu opens; the Create item
		/// follows the Add button's state.
		/// </summary>
		private void _ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_ToolStripItemCreate.Enabled = _AddFieldButton.Enabled;
			_ToolStripItemAdd.Enabled = _AddFieldButton.Enabled;
			_ToolStripItemEdit.Enabled = _EditFieldButton.Enabled;
			_ToolStripItemDelete.Enabled = _RemoveFieldButton.Enabled;
		}

		/// <summary>
		/// Loads the form for the current object. Order matters: the library editor is bound before
		/// the type information is read, the parent manager is initialized before the field grid
		/// reads its categories, and events are subscribed only after the text boxes are filled so
		/// loading raises no dirty events. The auto-fill checkbox and the create-folder and
		/// extended-properties actions are then set from the server state.
		/// </summary>
		protected override void ActivateRoutine()
		{
			_SelfUniqName = null;
            BusinessLogic.ExternalModuleBuisnesLogicFormValidator.ValidateByOID(this, Session);
			base.ActivateRoutine();

			var documentTypeCategory = DocumentTypeCategory;
			if (documentTypeCategory != null)
			{
				// The library editor is bound to the Library attribute of the document type
				// category and lists the contents of the libraries storage.
				_LibraryObjectReferenceValueEditorControl.Attribute = documentTypeCategory[DocumentTypeSchema.Attributes.Library.Tag];
			}
			else
			{
				_LibraryObjectReferenceValueEditorControl.Attribute = null;
			}
			_LibraryObjectReferenceValueEditorControl.DictionaryContainerContents =
				DocumentsLibraryStorage.Attributes.Libraries.Tag;

			_ReloadDocumnetTypeInformation();

			// The object's parent categories, passed with true, seed the parent manager and,
			// through _RefreshFieldTypeEditorControl, the grid's inherited fields.
			var categoryOIDs = Session.ObjectDataCategoriesManager.GetParentCategories(ObjectHolder.Id, true);
			_DocumentTypeParentCategoryManager.Initialize(ObjectHolder, categoryOIDs);
			_FieldTypeEditorControl.Initialize(Session);

			_RefreshFieldTypeEditorControl();
			_RefreshFieldsButtons();
			// Paired with _UnadviceEvents in Shutdown.
			_AdviceEvents();

			// Setting Checked raises CheckedChanged only when the value changes, so the skip flag
			// is cleared when it stays the same. For example, a previous value of false and a
			// saved type without a custom DisplayName field give true, the event fires once and is
			// swallowed.
			_NeedSkipFirstCall = true;
			bool oldChecked = _AutoFillNameCheckBox.Checked;
			
			// New types start with auto-fill on; saved types show it on when no custom field uses
			// the DisplayName tag.
			if(IsNew)
			{
				_AutoFillNameCheckBox.Checked = true;
			}
			else
			{
				_AutoFillNameCheckBox.Checked = _GetAutoFillCheckState();
			}

			if(oldChecked.Equals(_AutoFillNameCheckBox.Checked))
			{
				_NeedSkipFirstCall = false;
			}

			// The create-folder action is shown only when the object's category inherits from
			// DocumentType. For saved types its state is read from whether the folder type's
			// parent categories include CreatableFolder; all three values are set equal, so the
			// toggle starts clean. New types keep the last remembered state.
			var action = _FindFUISActionByName(ActionCreateFolderThisTypeName);
			{
				if (action != null)
				{
					action.Visible = false;

					var objCategory = ObjectHolder[ObjectPropertyTags.ObjectCategoryOID];
					if (objCategory != null && objCategory.Exists)
					{
						var categoryOID = objCategory.OID;
						if (Session.ObjectDataCategoriesManager.IsOrInheritedFrom(categoryOID, DocumentTypeSchema.Category.OID))
						{
							action.Visible = true;

							action.Checked = _IsCreateFolderThisTypeOld;
							if (!IsNew)
							{
								var prop = ObjectHolder[DocumentTypeSchema.Attributes.FolderType.Tag];
								if(prop != null && prop.Exists)
								{
									var folderTypeOID = prop.OID;
									var inheritance = new List<DS.OID> ();

									// Parent categories of the folder type are read with true, the
									// same flag used for the document type's own parents above.
									inheritance.AddRange(Session.ObjectDataCategoriesManager.GetParentCategories(folderTypeOID, true));

									if(inheritance != null && inheritance.Count > 0)
									{
										_IsCreateFolderThisTypeOld = _IsCreateFolderThisTypeNew =
											action.Checked = inheritance.Contains(CreatableFolder.Category.OID);


									}
									else
									{
										_IsCreateFolderThisTypeOld = _IsCreateFolderThisTypeNew = action.Checked = false;
									}
								}
								else
								{
									_IsCreateFolderThisTypeOld = _IsCreateFolderThisTypeNew = action.Checked = false;
								}
							}
						}
					}
				}

			}
			
			
				// Runs last so the extended-properties flags match the server after everything
				// else is loaded.
				_UpdateActionEnableExtendedProperties();
		}

		/// <summary>
		/// Auto-fill counts as on when no custom field has the DisplayName tag; a null field list
		/// also counts as on.
		/// </summary>
		private bool _GetAutoFillCheckState()
		{
			var fields = _FieldTypeEditorControl.CustomFields;

			if (fields == null)
			{
				return true;
			}

			foreach (var customField in fields)
			{
				if (DS.TPropertyTagExtensions.IsEquals(customField.AttributeDescription.Tag, ObjectPropertyTags.DisplayName))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// For a saved type, reads name, description, library and folder type from the server,
		/// mapping null name or description to empty strings and locking the library editor. For a
		/// new type the baselines are empty and the library comes from the holder's Library
		/// attribute. Icons are loaded next, then the text boxes are filled from the baselines.
		/// </summary>
		private void _ReloadDocumnetTypeInformation()
		{
			_FolderTypeOID = OID.Unspecified;

			if (!IsNew)
			{
				var documentTypeDescription = Session.DocumentTypeManager.GetDocumentTypes(new[] {ObjectHolder.Id})[0];

				if (documentTypeDescription.Category.DisplayName == null)
				{
					_InitializedName = String.Empty;
				}
				else
				{
					_InitializedName = documentTypeDescription.Category.DisplayName;
				}

				if (documentTypeDescription.Category.Description == null)
				{
					_InitializedDescription = String.Empty;
				}
				else
				{
					_InitializedDescription = documentTypeDescription.Category.Description;
				}

				// A saved type's library cannot be changed in this form.
				_LibraryObjectReferenceValueEditorControl.ReadOnly = true;
				if (DS.OIDExtensions.IsEmptyOrUnspecified(documentTypeDescription.LibraryOID))
				{
					_LibraryObjectReferenceValueEditorControl.Value = null;
				}
				else
				{
					_LibraryObjectReferenceValueEditorControl.Value = documentTypeDescription.LibraryOID;
				}
				
				_FolderTypeOID = documentTypeDescription.FolderTypeOID;
			}
			else
			{
				_InitializedName = String.Empty;
				_InitializedDescription = String.Empty;
				if(ObjectHolder[DocumentTypeSchema.Attributes.Library.Tag].Exists)
				{
					_LibraryObjectReferenceValueEditorControl.Value = ObjectHolder[DocumentTypeSchema.Attributes.Library.Tag].OID;
				}
				else
				{
					_LibraryObjectReferenceValueEditorControl.Value = null;
				}
			}

			_LoadIcons(_FolderTypeOID);

			_NameTextBox.Text = _InitializedName;
			_DescriptionTextBox.Text = _InitializedDescription;
		}

		#region icons
		/// <summary>
		/// Set when the user picks a new icon; make Dirty true and tell _ChangeDocumentType to
		/// write icons. Cleared on save and shutdown.
		/// </summary>
		private bool _DirtyDocumentIcon;
		private bool _DirtyFolderIcon;

		/// <summary>
		/// Full-size images chosen or loaded; the toolbar items show resized copies of them.
		/// </summary>
		private Image _DocumentTypeSelectedImage;
		private Image _FolderSelectedImage;

		/// <summary>
		/// Loads the document icon from the holder and the folder icon from the folder type object,
		/// falling back to built-in images when no icon is stored or it cannot be read. The
		/// document icon is shown at 48 and 16 pixels and the folder icon at 16. The folder menu
		/// item is visible for new types and for types with a known folder type.
		/// </summary>
		private void _LoadIcons(DS.OID folderTypeOID)
		{
			// The previous image is passed to TryDisposeAndClear before a new one is assigned,
			// since each reload replaces it.
			Disposable.TryDisposeAndClear(ref _DocumentTypeSelectedImage);

			_DocumentTypeSelectedImage = _GetIcon(ObjectHolder);
			if (_DocumentTypeSelectedImage == null)
			{
				_DocumentTypeSelectedImage = Resources.imageDocument;
			}

			_ToolStripSplitButton.Image = IconManager.ResizeIconAndFixTransparency(_DocumentTypeSelectedImage, 48, 48);
			_DocumentToolStripMenuItem.Image = IconManager.ResizeIconAndFixTransparency(_DocumentTypeSelectedImage, 16, 16);

			_FolderToolStripMenuItem.Visible = IsNew || !DS.OIDExtensions.IsEmptyOrUnspecified(folderTypeOID);

			using (var folderObjectHolder = Session.OpenObject(folderTypeOID))
			{
				Disposable.TryDisposeAndClear(ref _FolderSelectedImage);

				_FolderSelectedImage = _GetIcon(folderObjectHolder);
				if (_FolderSelectedImage == null)
				{
					_FolderSelectedImage = Folder.Resource.folder;
				}
				
				_FolderToolStripMenuItem.Image = IconManager.ResizeIconAndFixTransparency(_FolderSelectedImage, 16, 16);
			}
		}

		/// <summary>
		/// Reads the whole icon stream from the holder's Icon property into a byte array and
		/// decodes it with IconManager.LoadNativeIcon; any decode error gives null so the caller
		/// uses its fallback image. The length is cast to int for ReadBytes.
		/// </summary>
		private System.Drawing.Image _GetIcon(IObjectHolder objectHolder)
		{
			if (objectHolder[PropertyTags.Icon].Exists)
			{
				using (Stream documentTypeIcon = objectHolder[PropertyTags.Icon].OpenStream
					
						(BinaryStreamAccessMode.Read, true))
				{
					documentTypeIcon.Position = 0;
					try
					{
						return IconManager.LoadNativeIcon(new BinaryReader(documentTypeIcon).ReadBytes((int)documentTypeIcon.Length));
					}
					catch
					{
						return null;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Writes icons for a new type or after the user changed them. The document icon goes to
		/// this holder, which is then saved. The folder icon is written only when a folder type OID
		/// is specified, through a separately opened folder type object. When no full image is
		/// held, the displayed toolbar image is saved instead.
		/// </summary>
		private void _SaveIcons(DS.OID folderTypeOID)
		{
			//document type icon
			if (IsNew || DirtyDocumentIcon)
			{
				if (_DocumentTypeSelectedImage != null)
				{
					_SaveIconToHolder(ObjectHolder, _DocumentTypeSelectedImage);
				}
				else
				{
					_SaveIconToHolder(ObjectHolder, _ToolStripSplitButton.Image);
				}

				ObjectHolder.SaveChanges();
			}

			//folder icon
			if (!DS.OIDExtensions.IsEmptyOrUnspecified(folderTypeOID))
			{
				if (IsNew || DirtyFolderIcon)
				{
					using (var folderObjectHolder = ObjectHolder.Session.OpenObject(folderTypeOID))
					{
						if (_FolderSelectedImage != null)
						{
							_SaveIconToHolder(folderObjectHolder, _FolderSelectedImage);
						}
						else
						{
							_SaveIconToHolder(folderObjectHolder, _FolderToolStripMenuItem.Image);
						}

						folderObjectHolder.SaveChanges();
					}
				}
			}
		}

		/// <summary>
		/// Encodes the image as PNG into memory, rewinds it and copies it into the holder's Icon
		/// stream. SetLength trims the target to the new size, so bytes of a longer previous icon
		/// do not stay at the end.
		/// </summary>
		private void _SaveIconToHolder(IObjectHolder objectHolder, System.Drawing.Image image)
		{
			using (var stream = new MemoryStream())
			{
				image.Save(stream, ImageFormat.Png);
				stream.Position = 0;
				using (var pictureStream = objectHolder[PropertyTags.Icon].OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
				{
					StreamCopy.Perform(stream, pictureStream, 524288);
					pictureStream.SetLength(stream.Length);
				}
			}
		}

		#endregion icons

		/// <summary>
		/// Applies parent-category edits to the server: additions first, then removals; nothing is
		/// sent when the manager is not dirty or a list is empty.
		/// </summary>
		private void _ChangeParentCategories()
		{
			if (!DirtyParentCategoryOIDs)
				return;

			var appendOIDs = _DocumentTypeParentCategoryManager.CategoriesToAddOIDs;
			if (appendOIDs.Length > 0)
				ObjectHolder.Session.ObjectDataCategoriesManager.AppendParentCategories(ObjectHolder.Id, appendOIDs);
			var removeOIDs = _DocumentTypeParentCategoryManager.CategoriesToRemoveOIDs;
			if (removeOIDs != null && removeOIDs.Length > 0)
				ObjectHolder.Session.ObjectDataCategoriesManager.RemoveParentCategories(ObjectHolder.Id, removeOIDs);
		}

		/// <summary>
		/// Writes only what changed on a saved type. Name and description go into one
		/// ChangeCategory call whose flags list just the changed parts; a rename also updates the
		/// DisplayName property and the folder category name. Icons, parent categories, the
		/// CreatableFolder parent of the folder type and the FolderWithProperties parent of this
		/// type follow. Name, description or parent changes set _NeedCreateView, which
		/// SaveCompleted acts on.
		/// </summary>
		private void _ChangeDocumentType()
		{
			// Flags start empty and collect each changed part; for example, an edited description
			// alone sends only Fields.Description.
			var changedCategoryFields = CategoryDescription.Fields.None;
			var categoryDescription = new CategoryDescription();

			var isNeedCreateView = false;

			if (DirtyName)
			{
				categoryDescription.DisplayName = NameText;
				changedCategoryFields |= CategoryDescription.Fields.DisplayName;

				ObjectHolder[ObjectPropertyTags.DisplayName].StringValue = NameText;

				//change folder type name.
				var docType = ObjectHolder.Session.DocumentTypeManager.GetDocumentTypes(new[] {ObjectHolder.Id})[0];
				// Only types with a folder type have a folder category to rename.
				if (!DS.OIDExtensions.IsEmptyOrUnspecified(docType.FolderTypeOID))
				{
					ObjectHolder.Session.LibraryManager.RenameFolderCategory(docType.FolderTypeOID, NameText);
				}
			}

			if (DirtyDescription)
			{
				categoryDescription.Description = _DescriptionTextBox.Text;
				changedCategoryFields |= CategoryDescription.Fields.Description;
			}

			if (changedCategoryFields != CategoryDescription.Fields.None)
			{
				categoryDescription.CategoryOID = ObjectHolder.Id;
				// Attribute flags None keeps every field definition unchanged while the category
				// itself is updated.
				ObjectHolder.Session.ObjectDataCategoriesManager.ChangeCategory(categoryDescription,
																				changedCategoryFields,
																				AttributeDescription.Fields.None);
				isNeedCreateView = true;
			}
			


			// The folder type OID is read from the server here, since icons must go to the current
			// folder type object.
			if (DirtyDocumentIcon || DirtyFolderIcon)
			{
				var docType = ObjectHolder.Session.DocumentTypeManager.GetDocumentTypes(new[] {ObjectHolder.Id})[0];
				_SaveIcons(docType.FolderTypeOID);
			}

			if(DirtyParentCategoryOIDs)
			{
				_ChangeParentCategories();
				isNeedCreateView = true;
			}

			if(isNeedCreateView)
			{
				_NeedCreateView = true;
			}

			// Toggling create-folder adds or removes CreatableFolder in the folder type's
			// ParentCategories; without a folder type property nothing is written.
			if (_IsCreateFolderThisTypeDirty)
			{
				var folderTypeOIDProp = ObjectHolder[DocumentTypeSchema.Attributes.FolderType.Tag];

				if (folderTypeOIDProp != null && folderTypeOIDProp.Exists)
				{
					var folderTypeOID = folderTypeOIDProp.OID;
					
					if (_IsCreateFolderThisTypeNew)
					{
						ObjectHolder.Session.ObjectDataManager.AddChild(folderTypeOID,
							PropertyTags.ParentCategories, CreatableFolder.Category.OID);
					}
					else
					{
						ObjectHolder.Session.ObjectDataManager.RemoveChild(folderTypeOID,
							PropertyTags.ParentCategories, CreatableFolder.Category.OID);	
					}
				}
			}

			// Toggling extended properties adds or removes FolderWithProperties in this type's own
			// ParentCategories.
			if (_EnableExtendedPropertiesOld != _EnableExtendedProperties)
			{
				var oid = ObjectHolder.Id;
				if(_EnableExtendedProperties)
				{
					ObjectHolder.Session.ObjectDataManager.AddChild(oid,
					                                                PropertyTags.ParentCategories,
					                                                FolderWithProperties.Category.OID);
				}
				else
				{
					ObjectHolder.Session.ObjectDataManager.RemoveChild(oid,
					                                                   PropertyTags.ParentCategories,
					                                                   FolderWithProperties.Category.OID);
				}
			}
		}

		/// <summary>
		/// Rebuilds the default view only for saved types, using the current library and folder
		/// type.
		/// </summary>
		private void _UpdateViewAndCategoryForSavedDocumentType()
		{
			if (IsNew)
			{
				return;
			}

			_UpdateViewAndCategoryForSavedDocumentType(LibraryOID, _FolderTypeOID);
		}

		/// <summary>
		/// The category cache is invalidated first so the document type description read next
		/// reflects the latest fields. Folder and library OIDs override the stored ones only when
		/// specified, and the default view is then created with an empty tag list.
		/// </summary>
		private void _UpdateViewAndCategoryForSavedDocumentType(DS.OID libraryOID, DS.OID folderTypeOID)
		{
			ObjectHolder.Session.CategoriesManager.InvalidateCache(new[] { ObjectHolder.Id });

			var documentTypeDescription = ObjectHolder.Session.DocumentTypeManager.GetDocumentTypes(new[] { ObjectHolder.Id })[0];

			if (!DS.OIDExtensions.IsEmptyOrUnspecified(folderTypeOID))
			{
				documentTypeDescription.FolderTypeOID = folderTypeOID;
			}

			if (!DS.OIDExtensions.IsEmptyOrUnspecified(libraryOID))
			{
				documentTypeDescription.LibraryOID = libraryOID;
			}

			ObjectHolder.Session.ViewManager.CreateDefaultView(documentTypeDescription, new DS.TPropertyTag[0]);
		}

		/// <summary>
		/// Asks SaveCompleted to rebuild the default view; set by creation, field changes on new
		/// types, and name, description or parent changes.
		/// </summary>
		private bool _NeedCreateView;
		/// <summary>
		/// Lazily filled by the matching properties below.
		/// </summary>
		private ICategoryDescriptionHolder _DocumentTypeFieldCategory;
		private ICategoryDescriptionHolder _DocumentTypeCategory;
		private IAttributeDescriptionHolder _AttributesAttribute;

		/// <summary>
		/// Creates the type on the server. A unique category name is built from the library name
		/// and the typed name, the DisplayName and SearchPriority properties are set on the holder,
		/// and the Document category is added to the chosen parents. After creation the folder type
		/// OID is kept, icons are saved and a view rebuild is requested. With auto-fill off, a
		/// DisplayName field is added and marked with _ValueRequiredTag.
		/// </summary>
		private void _CreateDocumentType()
		{
			string newName = _GenerateCategoryUniqueName(NameText);

			var categoryDescription = new CategoryDescription(
				newName,
				NameText,
				_DescriptionTextBox.Text,
				false,
				PropertyTag.Empty,
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.AttributeDisplayNameOID,
				ObjectHolder.Id,
				DocumentTypeSchema.Category.OID);

			ObjectHolder[ObjectPropertyTags.DisplayName].StringValue = NameText; 
			ObjectHolder[DocumentTypeSchema.Attributes.SearchPriority.Tag].IntValue = Convert.ToInt32 (1000);

			_DocumentTypeParentCategoryManager.AddAditionalCataegories(new DS.OID[] { Document.Category.OID });
			// The parents sent with the new category include the Document category added just
			// above.
			categoryDescription.ParentCategoryOIDs = _DocumentTypeParentCategoryManager.CategoriesOIDs;

			// The cast is valid when saving passed CanSave, because _ValidateLibrary rejects a new
			// type whose library value is not an OID.
			var documentTypeDescription =
				ObjectHolder.Session.DocumentTypeManager.CreateDocumentType(categoryDescription,
				                                                            (DS.OID) _LibraryObjectReferenceValueEditorControl.Value,
				                                                            CreateFolderInStorage,
											_IsCreateFolderThisTypeNew);

			// Kept so SaveCompleted rebuilds the view against the new folder type and so icons can
			// be saved to it.
			_FolderTypeOID = documentTypeDescription.FolderTypeOID;

			_SaveIcons(_FolderTypeOID);

			_NeedCreateView = true;

			// Runs from SaveRoutine while the holder still counts as new, so only the checkbox
			// decides here.
			if(!_AutoFillNameCheckBox.Checked && IsNew)
			{
				var prop = ObjectHolder[ObjectPropertyTags.DisplayName];

				var attributeDescription = prop.Attribute.AttributeDescription;
				var attDescriptions2 = ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new [] { prop.Attribute });

				var documentTypeFieldDescription = new DocumentTypeFieldDescription
				{
					AttributeDescription = attributeDescription,
					AttributeDescription2 = attDescriptions2[0]
				};

				_AddField(documentTypeFieldDescription);
				
				// The grid is searched for its DisplayName field and that field's attribute object
				// gets the _ValueRequiredTag property set to true.
				for (int i = 0; i < _FieldTypeEditorControl.CustomFields.Length; i++)
				{
					if (DS.TPropertyTagExtensions.IsEquals(_FieldTypeEditorControl.CustomFields[i].AttributeDescription.Tag,
						ObjectPropertyTags.DisplayName))
					{
						ObjectHolder.Session.ObjectDataManager.SetProperties(
							_FieldTypeEditorControl.CustomFields[i].AttributeDescription.AttributeOID,
							new[] { Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(true, _ValueRequiredTag) });
					}
				}
			}
			// Remembered for the views-card action, which may run before the holder carries a
			// UniqueName.
			_SelfUniqName = newName;
		}

		/// <summary>
		/// Builds the category unique name from the library editor's displayed text and the type
		/// name through LibraryManager.CreateCategoryUniqueName.
		/// </summary>
		private string _GenerateCategoryUniqueName(string name)
		{
			var libName = _LibraryObjectReferenceValueEditorControl.FormattedValue;
			if (string.IsNullOrWhiteSpace(libName))
			{
				return libName;
			}

			return Dravodor.JalmeZo.ObjectModel.Data.Library.LibraryManager.CreateCategoryUniqueName(libName, name);
		}
		#region saving
		/// <summary>
		/// Set by field_AfterSave on saved types so _CreateField rebuilds the view once the field
		/// dialog has closed.
		/// </summary>
		private bool _NeedCreateViewAfterCloseForm;

		/// <summary>
		/// Base save first, then creation for new objects or a diff-based update for saved ones.
		/// </summary>
		protected override void SaveRoutine()
		{
			base.SaveRoutine();

			if (IsNew)
			{
				_CreateDocumentType();
				return;
			}

			_ChangeDocumentType();
		}

		/// <summary>
		/// Runs after a successful save: rebuilds the default view if requested, then moves every
		/// baseline to the current state and clears all dirty flags so Dirty becomes false.
		/// </summary>
		public override void SaveCompleted()
		{
			base.SaveCompleted();

			if (_NeedCreateView)
			{
				_UpdateViewAndCategoryForSavedDocumentType();
				_NeedCreateView = false;
			}

			_InitializedName = NameText;
			// Writes back the trimmed name, so surrounding spaces typed by the user disappear
			// after saving.
			_NameTextBox.Text = NameText;
			_InitializedDescription = _DescriptionTextBox.Text;
			_DirtyDocumentIcon = false;
			_DirtyFolderIcon = false;
			_DirtyFieldsPosition = false;
			_FieldTypeEditorControlDirty = false;
			_IsCreateFolderThisTypeDirty = false;

			_IsCreateFolderThisTypeOld = _IsCreateFolderThisTypeNew;

			_EnableExtendedPropertiesOld = _EnableExtendedProperties;

			_DocumentTypeParentCategoryManager.ResetDirty();

			// Called after the flags reset; once the type is saved, the templates container
			// becomes editable.
			_UpdateTemplatesObjectContainerInplaceForm();
		}

		/// <summary>
		/// When the control is disabled only the base rule applies. Otherwise both validators run
		/// with &amp;=, which does not short-circuit, so both error icons are updated on every
		/// check.
		/// </summary>
		public override bool CanSave
		{
			get
			{
				if (!Enabled)
				{
					return base.CanSave;
				}
				bool isValid = true;
				isValid &= _ValidateName();
				isValid &= _ValidateLibrary();
				return base.CanSave && isValid;
			}
		}

		/// <summary>
		/// Only a new type needs a chosen library; a saved type's library is read-only. The error
		/// icon is padded to sit inside the editor.
		/// </summary>
		private bool _ValidateLibrary()
		{
			if (IsNew && !(_LibraryObjectReferenceValueEditorControl.Value is DS.OID))
			{
				_ErrorProvider.SetError(_LibraryObjectReferenceValueEditorControl, Resources.RequiredField);
				_ErrorProvider.SetIconPadding(_LibraryObjectReferenceValueEditorControl, -32);
				return false;
			}
			_ErrorProvider.SetError(_LibraryObjectReferenceValueEditorControl, String.Empty);
			return true;
		}

		private bool _ValidateName()
		{
			return _ValidateField(_NameTextBox);
		}

		/// <summary>
		/// Rejects an empty trimmed name. An unchanged name skips the server check; a changed one
		/// is rejected when another document type with that name exists in the library, this
		/// object's id being excluded from the check.
		/// </summary>
		private bool _ValidateField(TextBox textBox)
		{
			string valueString = textBox.Text.Trim();
			if (String.IsNullOrEmpty(valueString))
			{
				_ErrorProvider.SetError(textBox, Resources.RequiredField);
				_ErrorProvider.SetIconPadding(textBox, -17);
				return false;
			}

			if (!DirtyName)
			{
				return true;
			}

			if (ObjectHolder.Session.DocumentTypeManager.IsDocumentTypeExistInLibrary(valueString, ObjectHolder.Id,
			                                                                          LibraryOID))
			{
				_ErrorProvider.SetError(_NameTextBox, Resources.DocumentTypeAlreadyExists);
				_ErrorProvider.SetIconPadding(_NameTextBox, -17);
				return false;
			}

			_ErrorProvider.SetError(textBox, String.Empty);
			return true;
		}

		#endregion saving

		/// <summary>
		/// True when any part of the form differs from its baseline or the base class is dirty; a
		/// disabled control reports only the base state.
		/// </summary>
		public override bool Dirty
		{
			get
			{
				if (!Enabled)
				{
					return base.Dirty;
				}
				return base.Dirty || DirtyName || DirtyDescription || DirtyParentCategoryOIDs || DirtyDocumentIcon ||
				       DirtyFolderIcon || DirtyFieldsPosition || _FieldTypeEditorControlDirty ||
					   _IsCreateFolderThisTypeDirty || _EnableExtendedProperties != _EnableExtendedPropertiesOld;
			}
		}

		private bool DirtyParentCategoryOIDs
		{
			get { return _DocumentTypeParentCategoryManager.Dirty; }
		}

		/// <summary>
		/// Compares the trimmed text, so "Invoice  " against a baseline of "Invoice" is not a
		/// change.
		/// </summary>
		private bool DirtyName
		{
			get { return String.Compare(_InitializedName, NameText) != 0; }
		}

		/// <summary>
		/// Compares the untrimmed description, so added spaces count as a change.
		/// </summary>
		private bool DirtyDescription
		{
			get { return String.Compare(_InitializedDescription, _DescriptionTextBox.Text) != 0; }
		}

		private bool DirtyDocumentIcon
		{
			get { return _DirtyDocumentIcon; }
		}

		private bool DirtyFolderIcon
		{
			get { return _DirtyFolderIcon; }
		}

		private bool DirtyFieldsPosition
		{
			get { return _DirtyFieldsPosition; }
		}

		#region dispose members

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion dispose members

		#region activate routine

		/// <summary>
		/// Uses the holder's DisplayName property when present, normalized; otherwise the base
		/// name.
		/// </summary>
		protected override string DisplayName
		{
			get
			{
				if(ObjectHolder == null || !ObjectHolder[ObjectPropertyTags.DisplayName].Exists)
				{
					return base.DisplayName;
				}

				return _NormalizeDisplayName(ObjectHolder[ObjectPropertyTags.DisplayName].StringValue);
			}
		}

		#endregion activate routine

		/// <summary>
		/// Set when a field is added to a still-new type; cleared on save and shutdown.
		/// </summary>
		bool _FieldTypeEditorControlDirty;

		/// <summary>
		/// Detaches event handlers and clears the child controls, resets the dirty and toggle
		/// flags, then lets the base class shut down.
		/// </summary>
		public override void Shutdown()
		{
			_UnadviceEvents();
			_DocumentTypeParentCategoryManager.Clear();
			_FieldTypeEditorControl.Clear();

			_DirtyDocumentIcon = false;
			_DirtyFolderIcon = false;
			_DirtyFieldsPosition = false;
			_FieldTypeEditorControlDirty = false;
			_IsCreateFolderThisTypeDirty = false;
			_EnableExtendedProperties = false;
			_EnableExtendedPropertiesOld = false;

			base.Shutdown();
		}

		/// <summary>
		/// Subscribed on each activation and removed in _UnadviceEvents during Shutdown.
		/// </summary>
		private void _AdviceEvents()
		{
			_DocumentTypeParentCategoryManager.OnCategoriesChosed += _DocumentTypeParentCategoryManager_CategoriesChosed;
			_DocumentTypeParentCategoryManager.OnCategoriesOIDsChanged += _DocumentTypeParentCategoryManager_OnCategoriesOIDsChanged;
			_NameTextBox.TextChanged += _NameTextBox_TextChanged;
			_DescriptionTextBox.TextChanged += _DescriptionTextBox_TextChanged;
			_FieldTypeEditorControl.SelectionChanged += _FieldTypeEditorControl_SelectionChanged;
			_FieldTypeEditorControl.FieldChoosed += _FieldTypeEditorControl_FieldChoosed;
			_FieldTypeEditorControl.FieldTypeDataGridView.KeyDown += _FieldTypeEditorControl_KeyDown;
			_FieldTypeEditorControl.FieldTypeDataGridView.MouseDown += FieldTypeDataGridView_MouseDown;
		}

		/// <summary>
		/// A parent change alters the inherited fields, so the grid is reloaded and the form marked
		/// dirty.
		/// </summary>
		private void _DocumentTypeParentCategoryManager_OnCategoriesOIDsChanged(object sender, EventArgs e)
		{
			_DirtyFieldsPosition = true;
			RaiseDirtyChanged(EventArgs.Empty);
			_RefreshFieldTypeEditorControl();
		}
		/// <summary>
		/// On right-click over a row that is not selected, that row alone becomes selected so the
		/// menu acts on it; the menu opens only when a column was hit.
		/// </summary>
		void FieldTypeDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo _HitTestInfo = _FieldTypeEditorControl.FieldTypeDataGridView.HitTest(e.X, e.Y);


			if (e.Button == MouseButtons.Right && _HitTestInfo.RowIndex > -1 &&
				!_FieldTypeEditorControl.FieldTypeDataGridView.Rows[_HitTestInfo.RowIndex].Selected)
			{
				_FieldTypeEditorControl.FieldTypeDataGridView.ClearSelection();
				_FieldTypeEditorControl.FieldTypeDataGridView.Rows[_HitTestInfo.RowIndex].Selected = true;
			}
			if (e.Button == MouseButtons.Right && _HitTestInfo.ColumnIndex >= 0)
			{
				// The mouse position is converted to this control's coordinates because the menu
				// is shown relative to this control.
				OnContextMenuShown(PointToClient(MousePosition), _HitTestInfo.ColumnIndex, _HitTestInfo.RowIndex);
			}
		}
		void OnContextMenuShown(Point location, int columnIndex, int rowIndex)
		{
			if (rowIndex != -1)
			{
				_ContextMenuStrip.Show(this, location);
			}
		}
		/// <summary>
		/// Opens a form for each category the user picks in the parent-categories pane.
		/// </summary>
		private void _DocumentTypeParentCategoryManager_CategoriesChosed(object sender,
																		 CategoriesDataGridViewEvent e)
		{
			if (e.CategoriesOIDs == null)
			{
				return;
			}

			foreach (var categoryOID in e.CategoriesOIDs)
			{
				FormManager.OpenForm(ObjectHolder.Session, null, categoryOID, this, true);
			}
		}

		/// <summary>
		/// Delete deletes fields only when the remove button is enabled, so the same selection
		/// rules apply.
		/// </summary>
		private void _FieldTypeEditorControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && _RemoveFieldButton.Enabled)
			{
				_RemoveSelectedFields();
			}
		}

		private void _FieldTypeEditorControl_FieldChoosed(object sender, EventArgs e)
		{
			_EditField();
		}
		private void _FieldTypeEditorControl_SelectionChanged(object sender, EventArgs e)
		{
			_RefreshFieldsButtons();
		}

		/// <summary>
		/// Edit needs exactly one selected field; remove needs at least one and no inherited field.
		/// For example, two selected fields where one comes from a parent category disable remove.
		/// </summary>
		private void _RefreshFieldsButtons()
		{
			int selectionCount = _FieldTypeEditorControl.SelectedFields.Length;
			bool isContainsInheritedItems = _IsContainsInheritedItems(_FieldTypeEditorControl.SelectedFields);

			_EditFieldButton.Enabled = selectionCount == 1;
			_RemoveFieldButton.Enabled = !isContainsInheritedItems && selectionCount != 0;
		}

		/// <summary>
		/// Does the list of parameters contain parameters that
		/// are inherited from other categories.
		/// </summary>
		private bool _IsContainsInheritedItems(params DocumentTypeFieldDescription[] fields)
		{
			if (fields == null || fields.Length == 0)
			{
				return false;
			}

			foreach (var field1 in fields)
			{
				if (field1 == null)
				{
					continue;
				}
				// A field is inherited when its attribute belongs to a category other than this
				// object; null entries are skipped.
				if (!DS.OIDExtensions.IsEquals(field1.AttributeDescription.ParentCategoryOID, ObjectHolder.Id))
				{
					return true;
				}
			}

			return false;
		}

		private void _DescriptionTextBox_TextChanged(object sender, EventArgs e)
		{
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Typing clears a previous name error so it is rechecked on the next validation.
		/// </summary>
		private void _NameTextBox_TextChanged(object sender, EventArgs e)
		{
			_ErrorProvider.SetError(_NameTextBox, String.Empty);
			RaiseDirtyChanged(EventArgs.Empty);
		}

		#region unadvice events

		private void _UnadviceEvents()
		{
			_DocumentTypeParentCategoryManager.OnCategoriesChosed -= _DocumentTypeParentCategoryManager_CategoriesChosed;
			_DocumentTypeParentCategoryManager.OnCategoriesOIDsChanged -= _DocumentTypeParentCategoryManager_OnCategoriesOIDsChanged;

			_NameTextBox.TextChanged -= _NameTextBox_TextChanged;
			_DescriptionTextBox.TextChanged -= _DescriptionTextBox_TextChanged;
			_FieldTypeEditorControl.SelectionChanged -= _FieldTypeEditorControl_SelectionChanged;
			_FieldTypeEditorControl.FieldChoosed -= _FieldTypeEditorControl_FieldChoosed;
			_FieldTypeEditorControl.FieldTypeDataGridView.KeyDown -= _FieldTypeEditorControl_KeyDown;
			_FieldTypeEditorControl.FieldTypeDataGridView.MouseDown -= FieldTypeDataGridView_MouseDown;
		}

		#endregion unadvice events

		/// <summary>
		/// Parent categories always feed the grid; the type's own fields are loaded only for a
		/// saved object.
		/// </summary>
		private void _RefreshFieldTypeEditorControl()
		{
			_FieldTypeEditorControl.SetParentCategories(_DocumentTypeParentCategoryManager.CategoriesOIDs);
			if (!IsNew)
			{
				_FieldTypeEditorControl.SetCategories(ObjectHolder.Id);
			}
		}

		#region fields editor

		#region create

		/// <summary>
		/// Saves the owning object first and stops if that fails, so the field form is opened for
		/// the current object state.
		/// </summary>
		private void _CreateFieldButton_Click(object sender, EventArgs e)
		{
			if(ObjectSite.SaveObject() == ActionStatus.Failed)
			{
				return;
			}

			_CreateField();
		}

		/// <summary>
		/// Field and document type categories are found once by unique name and cached; without an
		/// object both give null.
		/// </summary>
		private ICategoryDescriptionHolder DocumentTypeFieldCategory
		{
			get 
			{
				if(ObjectHolder == null)
				{
					return null;
				}

				if(_DocumentTypeFieldCategory == null)
				{
					_DocumentTypeFieldCategory =
						ObjectHolder.Session.CategoriesManager.FindCategories(
							new[] { "JalmeZo.Business logic.Document type field" })[0];
				}

				return _DocumentTypeFieldCategory;
			}
		}

		private ICategoryDescriptionHolder DocumentTypeCategory
		{
			get 
			{
				if(ObjectHolder == null)
				{
					return null;
				}

				if(_DocumentTypeCategory == null)
				{
					_DocumentTypeCategory =
						ObjectHolder.Session.CategoriesManager.FindCategories(
							new[] { "JalmeZo.Business logic.Document type" })[0];
				}

				return _DocumentTypeCategory;
			}
		}

		/// <summary>
		/// Container attribute of the document type category under which field objects are created
		/// and opened.
		/// </summary>
		private IAttributeDescriptionHolder AttributesAttribute
		{
			get 
			{
				if(DocumentTypeCategory == null)
				{
					return null;
				}

				if(_AttributesAttribute == null)
				{
					_AttributesAttribute = DocumentTypeCategory[PropertyTags.AttributesContainer];
				}

				return _AttributesAttribute;
			}
		}

		/// <summary>
		/// Opens a new field object under the attributes container in a modal form. BeforeSave
		/// assigns a property id, Disposing detaches the handlers, and AfterSave updates the grid
		/// only while the dialog is open. Afterwards the buttons are refreshed and, if a saved type
		/// was changed, the default view is rebuilt once.
		/// </summary>
		private void _CreateField()
		{
			if(DocumentTypeFieldCategory == null || AttributesAttribute == null)
			{
				return;
			}

			IObjectHolder objectHolder;
			var documentTypeFieldForm = FormManager.CreateNewForm(ObjectHolder, AttributesAttribute, DocumentTypeFieldCategory,
			                                                                this, false, out objectHolder);
			objectHolder.BeforeSave += createdField_BeforeSave;
			objectHolder.Disposing += objectHolder_Disposing;

			objectHolder.AfterSave += field_AfterSave;
			documentTypeFieldForm.ShowModal();
			objectHolder.AfterSave -= field_AfterSave;

			 _RefreshFieldsButtons();
			RaiseDirtyChanged(EventArgs.Empty);
			 if(_NeedCreateViewAfterCloseForm)
			 {
			     _UpdateViewAndCategoryForSavedDocumentType();
			 	_NeedCreateViewAfterCloseForm = false;
			 }
		}

		/// <summary>
		/// Updates the grid after a field form saves. The field's property id is read, or -1 if
		/// absent. A field not yet in the grid is added and, for a new type, marks the form dirty;
		/// an existing one is updated. For saved types the category cache is invalidated and a view
		/// rebuild after the dialog is requested.
		/// </summary>
		private void field_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
		{
			var objectHolder = sender as IObjectHolder;
			if (objectHolder == null)
			{
				return;
			}

			short pid = -1;
			if (objectHolder[PropertyTags.PropertyId].Exists)
			{
				pid = objectHolder[PropertyTags.PropertyId].ShortValue;
			}

			var documentTypeFieldDescription = DocumentTypeFieldDescription.FromObjectHolder(objectHolder);
			if (documentTypeFieldDescription == null)
			{
				return;
			}
			// While the owning type is new and the field has no positive id, the id and disposal
			// handlers are attached to the saved field holder as well.
			if (pid < 1 && ObjectHolder.IsNew)
			{
				objectHolder.BeforeSave += createdField_BeforeSave;
				objectHolder.Disposing += objectHolder_Disposing;
			}
			if (!_FieldTypeEditorControl.ExistAttributeInGrid(documentTypeFieldDescription.AttributeDescription.AttributeOID))
			{
				_FieldTypeEditorControl.AddField(documentTypeFieldDescription);
				if(IsNew)
				{
					_FieldTypeEditorControlDirty = true;
					RaiseDirtyChanged(EventArgs.Empty);
				}
			}
			else
			{
				_FieldTypeEditorControl.EditField(documentTypeFieldDescription);
			}
		    if (!ObjectHolder.IsNew)
		    {
		        _NeedCreateViewAfterCloseForm = true;
		        ObjectHolder.Session.CategoriesManager.InvalidateCache(new[] { ObjectHolder.Id });
		    }
		}

		/// <summary>
		/// Removes the handlers attached in _CreateField or field_AfterSave when the field holder
		/// goes away.
		/// </summary>
		void objectHolder_Disposing(object sender, EventArgs e)
		{
			var objectHolder = sender as IObjectHolder;

			if (objectHolder != null)
			{
				objectHolder.BeforeSave -= createdField_BeforeSave;
				objectHolder.Disposing -= objectHolder_Disposing;
			}
		}

		/// <summary>
		/// Assigns a property id just before a field is saved to the server. Only an id of 0 is
		/// replaced: a missing property gives -1 and any assigned id is kept. One id is reserved,
		/// confirmed and written to the field.
		/// </summary>
		private void createdField_BeforeSave(object sender, BeforeSaveObjectHolderEventArgs e)
		{
			if (!e.SavingToServer)
			{
				return;
			}

			var objectHolder = sender as IObjectHolder;
			if (objectHolder == null)
			{
				return;
			}

			short pid = -1;
			if (objectHolder[PropertyTags.PropertyId].Exists)
			{
				pid = objectHolder[PropertyTags.PropertyId].ShortValue;
			}

			if (pid != 0)
			{
				return;
			}

			var ids = objectHolder.Session.ObjectDataCategoriesManager.ReserveAttributePropertyIDs(1);
			objectHolder.Session.ObjectDataCategoriesManager.ConfirmReservedAttributePropertyIDs(ids);
			objectHolder[PropertyTags.PropertyId].ShortValue = ids[0];
		}

		/// <summary>
		/// An empty array sends _AddField down the chooser dialog path.
		/// </summary>
		private void _AddFieldButton_Click(object sender, EventArgs e)
		{
			if (ObjectSite.SaveObject() == ActionStatus.Failed)
			{
				return;
			}
			_AddField(new DocumentTypeFieldDescription[0]);
		}

		/// <summary>
		/// With descriptions given, creates those fields directly and marks them with
		/// _ValueRequiredTag. Otherwise shows the field chooser, passing this type's own field tags
		/// and all visible field tags, and creates the chosen fields. Chooser settings are loaded
		/// before and saved after the dialog.
		/// </summary>
		private void _AddField(params DocumentTypeFieldDescription[] documentTypeFieldDescriptions)
		{
			if (documentTypeFieldDescriptions != null && documentTypeFieldDescriptions.Length != 0)
			{
				_CreateFieldsByTemplates(documentTypeFieldDescriptions, false, true);
				
			}
			else
			{
				using (var fieldChooserForm = new ChooseFieldForm())
				{
                    var documentTypeCategories = new List<DS.TPropertyTag>();
					var documentTypeGropesCategories = new List<DS.TPropertyTag>();

					foreach (var fieldDescription in _FieldTypeEditorControl.AllFields)
					{
						if(DS.OIDExtensions.IsEquals(fieldDescription.AttributeDescription.ParentCategoryOID, ObjectHolder.Id))
						{
							documentTypeCategories.Add(fieldDescription.AttributeDescription.Tag);
						}
						if (!fieldDescription.AttributeDescription2.Hidden)
						{
							documentTypeGropesCategories.Add(fieldDescription.AttributeDescription.Tag);
						}
					}

					fieldChooserForm.Initialize(ObjectHolder, FormManager, LibraryOID, _DocumentTypeParentCategoryManager.CategoriesOIDs, documentTypeGropesCategories.ToArray(), documentTypeCategories.ToArray());
					fieldChooserForm.SettingsKey = SettingsKey;

					fieldChooserForm.LoadComponentSettings();

					if (fieldChooserForm.ShowDialog() == DialogResult.OK && fieldChooserForm.ChosenFields.Length != 0)
					{
						using (new SystemWaitCursor())
						{
							_CreateFieldsByTemplates(fieldChooserForm.ChosenFields, false, false);
						}
					}

					fieldChooserForm.SaveComponentSettings();
				}
			}
			_RefreshFieldsButtons();
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Turns descriptions into fields of this type. A field already owned by this type only has
		/// its Hidden flag written and its grid row updated. Any other description is copied with
		/// this type as parent, saved as a new field object under the attributes container, and
		/// added to the grid in one batch. Saved types rebuild the view now, new ones defer it.
		/// </summary>
		private void _CreateFieldsByTemplates(DocumentTypeFieldDescription[] documentTypeFieldDescriptions,
											  bool hidden, bool setPropertyDisplayName)
		{
			if(DocumentTypeFieldCategory == null || AttributesAttribute == null)
			{
				return;
			}

			if(documentTypeFieldDescriptions == null || documentTypeFieldDescriptions.Length == 0)
			{
				return;
			}

			var collection = new List<DocumentTypeFieldDescription>();

			foreach (var description in documentTypeFieldDescriptions)
			{
				if (DS.OIDExtensions.IsEquals(description.AttributeDescription.ParentCategoryOID, ObjectHolder.Id))
				{
					using (var objectHolder = ObjectHolder.Session.OpenObject(description.AttributeDescription.AttributeOID))
					{
						objectHolder[PropertyTags.Hidden].BoolValue = hidden;
						objectHolder.SaveChanges();
					}

					var documentTypeFieldDescription = new DocumentTypeFieldDescription(description)
					{
						AttributeDescription2 = {Hidden = hidden}
					};
					_FieldTypeEditorControl.EditField(documentTypeFieldDescription);
					continue;
				}

				var newDocumentTypeFieldDescription = new DocumentTypeFieldDescription(description);
				newDocumentTypeFieldDescription.AttributeDescription.ParentCategoryOID = ObjectHolder.Id;
				newDocumentTypeFieldDescription.AttributeDescription2.Hidden = hidden;

				using (var fieldObjectHolder = ObjectHolder.CreateObject(AttributesAttribute, DocumentTypeFieldCategory))
				{
					// The copy takes the new object's id before it is filled, so the grid entry
					// points to the created field rather than to the template's attribute.
					newDocumentTypeFieldDescription.AttributeDescription.AttributeOID = fieldObjectHolder.Id;
					DocumentTypeFieldDescription.FillObjectHolder(fieldObjectHolder, newDocumentTypeFieldDescription, true);
					fieldObjectHolder.SaveChanges();
					
					if(setPropertyDisplayName)
					{
						ObjectHolder.Session.ObjectDataManager.SetProperties(fieldObjectHolder.Id,
							new[] { Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(true, _ValueRequiredTag) });
					}
				}

				collection.Add(newDocumentTypeFieldDescription);
			}

			if (collection.Count != 0)
			{
				_FieldTypeEditorControl.AddFields(collection.ToArray());
			}

			if (ObjectHolder.IsNew)
			{
				_NeedCreateView = true;
			}
			else
			{
				_UpdateViewAndCategoryForSavedDocumentType();
			}
		}

		#endregion create

		#region edit

		/// <summary>
		/// Saves the owning object first and stops on failure.
		/// </summary>
		private void _EditFieldButton_Click(object sender, EventArgs e)
		{
			if (ObjectSite.SaveObject() == ActionStatus.Failed)
			{
				return;
			}

			_EditField();
		}

		/// <summary>
		/// Opens the first selected field's form modally. For an inherited field, the field form
		/// gets SetEnabledIfNeed, the ACL view is disabled and the default-value view receives this
		/// type's id as its parent. AfterSave refreshes the grid while the dialog is open.
		/// </summary>
		private void _EditField()
		{
			if(DocumentTypeFieldCategory == null || AttributesAttribute == null)
			{
				return;
			}

			if(_FieldTypeEditorControl.SelectedFields == null || _FieldTypeEditorControl.SelectedFields.Length == 0)
			{
				return;
			}

			IObjectHolder objectHolder;
			var documentTypeFieldForm = FormManager.OpenForm(ObjectHolder.Session, AttributesAttribute, _FieldTypeEditorControl.SelectedFields[0].AttributeDescription.AttributeOID, this, false, out objectHolder);

			if (!DS.OIDExtensions.IsEquals(_FieldTypeEditorControl.SelectedFields[0].AttributeDescription.ParentCategoryOID, ObjectHolder.Id))
			{
				var defaultForm = documentTypeFieldForm as IDefaultWindowForm;
				if (defaultForm != null && defaultForm.InplaceFormCollectionContainer != null)
				{
					var formView = defaultForm.InplaceFormCollectionContainer.GetFormView(DocumentTypeFieldForm.UniqueName);
					if(formView != null)
					{
						var documentTypeFieldForm1 = formView.InplaceForm as DocumentTypeFieldForm;
						if(documentTypeFieldForm1 != null)
						{
							documentTypeFieldForm1.SetEnabledIfNeed = true;
						}
					}

					var formView1 = defaultForm.InplaceFormCollectionContainer.GetFormView(DocumentTypeFieldACLForm.UniqueName);
					if (formView1 != null)
					{
						var documentTypeFieldACLForm = formView1.InplaceForm as DocumentTypeFieldACLForm;
						if (documentTypeFieldACLForm != null)
						{
							documentTypeFieldACLForm.Enabled = false;
						}
					}

					var formView2 = defaultForm.InplaceFormCollectionContainer.GetFormView(DefaultValueForm.UniqueName);
					if (formView2 != null)
					{
						var defaultValueForm = formView2.InplaceForm as DefaultValueForm;
						if (defaultValueForm != null)
						{
							defaultValueForm.ParentID = ObjectHolder.Id;
						}
					}

				}
				
			}

			objectHolder.AfterSave += field_AfterSave;
			documentTypeFieldForm.ShowModal();
			objectHolder.AfterSave -= field_AfterSave;

			RaiseDirtyChanged(EventArgs.Empty);
		}

		#endregion edit

		#region delete

		private void _RemoveFieldButton_Click(object sender, EventArgs e)
		{
			if (ObjectSite.SaveObject() == ActionStatus.Failed)
			{
				return;
			}

			_RemoveSelectedFields();
		}

		/// <summary>
		/// Asks for confirmation, then removes the selected fields owned by this type; inherited
		/// fields in the selection are skipped. A new type removes them from the holder's
		/// attributes container, a saved type removes the children on the server. The grid is
		/// updated and the view is rebuilt now or deferred.
		/// </summary>
		private void _RemoveSelectedFields()
		{
			if(AttributesAttribute == null || DocumentTypeFieldCategory == null)
			{
				return;
			}

			if(_FieldTypeEditorControl.SelectedFields == null || _FieldTypeEditorControl.SelectedFields.Length == 0)
			{
				return;
			}

			var res = MessageBox.Show(Resources.AreYouSureWantToDeleteSelectedFields, MessageBoxCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
			if (res != DialogResult.OK)
			{
				return;
			}

			using (new SystemWaitCursor())
			{
				var fieldsOIDsToDelete = new List<DS.OID>();
				var fieldsOIDsToHide = new Dictionary<DS.OID, DocumentTypeFieldDescription>(OID.EqualityComparer.Instance);
				var selectedFieldsParentAttributes = new List<DocumentTypeFieldDescription>();

				foreach (var field in _FieldTypeEditorControl.SelectedFields)
				{
					if (field.AttributeDescription == null)
					{
						continue;
					}

					if (DS.OIDExtensions.IsEquals(field.AttributeDescription.ParentCategoryOID, ObjectHolder.Id))
					{
						fieldsOIDsToDelete.Add(field.AttributeDescription.AttributeOID);
						selectedFieldsParentAttributes.Add(field);
					}
				}

				if (fieldsOIDsToDelete.Count != 0)
				{
					if (ObjectHolder.IsNew)
					{
						ObjectHolder.RemoveObjects(ObjectHolder.Category[PropertyTags.AttributesContainer],
						                           fieldsOIDsToDelete.ToArray());
					}
					else
					{
						ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, PropertyTags.AttributesContainer,
						                                                      fieldsOIDsToDelete.ToArray());
					}
					_FieldTypeEditorControl.RemoveFields(selectedFieldsParentAttributes.ToArray());
				}

				if (fieldsOIDsToHide.Count != 0)
				{
					_HideFieldsAndReloadData(fieldsOIDsToHide);
				}

				if (ObjectHolder.IsNew)
				{
					_NeedCreateView = true;
				}
				else
				{
					_UpdateViewAndCategoryForSavedDocumentType();
				}

				_RefreshFieldsButtons();
				RaiseDirtyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Marks each given field hidden, writes that into its object and saves it, then updates
		/// its grid row.
		/// </summary>
		private void _HideFieldsAndReloadData(Dictionary<DS.OID, DocumentTypeFieldDescription> fieldsOIDsToHide)
		{
			if (fieldsOIDsToHide == null || fieldsOIDsToHide.Count == 0)

			{
				return;
			}

			foreach (var fieldOIDToHide in fieldsOIDsToHide)
			{
				using (var fieldObjectHolder1 = ObjectHolder.OpenObject(null, fieldOIDToHide.Key))
				{
					var description = new DocumentTypeFieldDescription(fieldOIDToHide.Value);
					description.AttributeDescription2.Hidden = true;
					DocumentTypeFieldDescription.FillObjectHolder(fieldObjectHolder1, description, false);
					description.AttributeDescription.AttributeOID = fieldObjectHolder1.Id;
					fieldObjectHolder1.SaveChanges();

					_FieldTypeEditorControl.EditField(description);
				}
			}
		}

		#endregion delete

		#endregion fields editor

		/// <summary>
		/// Unspecified when the library editor holds no OID value.
		/// </summary>
		public DS.OID LibraryOID
		{
			get
			{
				return _LibraryObjectReferenceValueEditorControl.Value is DS.OID
						? (DS.OID)_LibraryObjectReferenceValueEditorControl.Value
						: OID.Unspecified;
			}
		}

		public DocumentTypeFieldDescription[] DocuumentTypeFields
		{
			get { return _FieldTypeEditorControl.CustomFields; }
		}

		/// <summary>
		/// Trimmed name used for saving, dirty checks and validation.
		/// </summary>
		private string NameText
		{
			get { return _NameTextBox.Text.Trim(); }
		}

		/// <summary>
		/// Once placed in its container, disables the field settings view and every view whose name
		/// starts with the given prefixes, and keeps the templates container view when present.
		/// </summary>
		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);

			var formView = InplaceFormCollectionContainer.GetFormView(DocumentCardFieldSettingsInplaceForm.UniqueName);
			if(formView != null)
			{
				formView.Enabled = false;
			}

			_HideInplaceForm("Fields");
			_HideInplaceForm("Attributes");
			_HideInplaceForm("Extender attrebutes");
			_HideInplaceForm("Parent categories");

			var templatesFormView =
				InplaceFormCollectionContainer.GetFormView(
					@"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.Business logic.Reporting.Object with reports\Templates");
			if(templatesFormView == null)
			{
				return;
			}

			if (templatesFormView.InplaceForm is ObjectContainerInplaceForm)
			{
				_TemplatesObjectContainerInplaceForm = templatesFormView.InplaceForm as ObjectContainerInplaceForm;
			}
		}

		/// <summary>
		/// The personal design mode action is hidden on every activation.
		/// </summary>
		public override void Activate()
		{
			base.Activate();

			_HideButton();
		}

		private void _HideButton()
		{
			var objectContainerControl = (InplaceFormCollectionContainerControl) ((IInplaceForm) InplaceFormCollectionContainer).Control;
			if(objectContainerControl != null)
			{
				var action = objectContainerControl.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);
				if(action != null)
				{
					action.Visible = false;
				}
			}
		}

		private void _UpdateTemplatesObjectContainerInplaceForm()
		{
			if (_TemplatesObjectContainerInplaceForm != null)
			{
				_TemplatesObjectContainerInplaceForm.ReadOnly = IsNew;
			}
		}

		/// <summary>
		/// Base init first so IsNew is known when the templates form's read-only state is set.
		/// </summary>
		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);
			_UpdateTemplatesObjectContainerInplaceForm();
		}

		/// <summary>
		/// Disables each view found for the prefix; nothing happens when none match.
		/// </summary>
		private void _HideInplaceForm(string formUniqueNamePrefix)
		{
			var formViews = InplaceFormCollectionContainer.FindFormView(formUniqueNamePrefix);
			if (formViews == null)
			{
				return;
			}

			foreach (var formView in formViews)
			{
				formView.Enabled = false;
			}
		}

		/// <summary>
		/// Set when the auto-fill handler reverts the user's click, so the CheckedChanged raised by
		/// that revert is ignored.
		/// </summary>
		private bool _CancelUser = false;

		private void _DocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_ChangeDocumentIcon();
		}

		/// <summary>
		/// Replaces the document icon with the chosen image, showing 48 and 16 pixel copies, and
		/// marks it dirty; a cancelled dialog changes nothing.
		/// </summary>
		private void _ChangeDocumentIcon()
		{
			var image = _SelectImage();

			if (image == null)
			{
				return;
			}

			Disposable.TryDisposeAndClear(ref _DocumentTypeSelectedImage);
			_DocumentTypeSelectedImage = image;

			_ToolStripSplitButton.Image = SelectImageForm.ResizeImage(image, 48, 48);
			_DocumentToolStripMenuItem.Image = IconManager.ResizeIconAndFixTransparency(image, 16, 16);

			_DirtyDocumentIcon = true;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The dialog starts from the current document image, also when called for the folder icon,
		/// and returns null when not confirmed. Its settings share this form's SettingsKey.
		/// </summary>
		private Image _SelectImage()
		{
			Image selectedImage = null;
			using (var selectImageForm = new SelectImageForm())
			{
				selectImageForm.SettingsKey = SettingsKey;
				selectImageForm.Image = _DocumentTypeSelectedImage;

				selectImageForm.LoadComponentSettings();

				if (selectImageForm.ShowDialog() == DialogResult.OK)
				{
					selectedImage = selectImageForm.SelectedImage;
				}

				selectImageForm.SaveComponentSettings();
				return selectedImage;
			}
		}

		private void _FolderToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_ChangeFolderIcon();
		}

		/// <summary>
		/// Replaces the folder icon; images larger than 48 pixels in either side are reduced to 48,
		/// smaller ones are shown as picked. For example, 32 by 32 is used directly and 64 by 64 is
		/// resized.
		/// </summary>
		private void _ChangeFolderIcon()
		{
			var image = _SelectImage();

			if (image == null)
			{
				return;
			}

			Disposable.TryDisposeAndClear(ref _FolderSelectedImage);
			_FolderSelectedImage = image;

			if (image.Width > 48 || image.Height > 48)
			{
				_FolderToolStripMenuItem.Image = IconManager.ResizeIconAndFixTransparency(image, 48, 48);
			}
			else
			{
				_FolderToolStripMenuItem.Image = image;
			}

			_DirtyFolderIcon = true;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		private void _ToolStripSplitButton_ButtonClick(object sender, EventArgs e)
		{
			_ChangeDocumentIcon();
		}

		private void _NameTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			_ErrorProvider.SetError(_NameTextBox, String.Empty);
		}

		/// <summary>
		/// Restores the splitter distance; a stored value the splitter rejects, which makes the
		/// SplitterDistance setter throw, is ignored.
		/// </summary>
		public void LoadComponentSettings()
		{
			try
			{
				_SplitContainer.SplitterDistance = _Settings.SplitterDistance;
			}
			catch
			{
				
			}
			
		}

		public void ResetComponentSettings()
		{
		}

		/// <summary>
		/// Stores the current splitter distance under SettingsKey.
		/// </summary>
		public void SaveComponentSettings()
		{
			_Settings.SplitterDistance = _SplitContainer.SplitterDistance;
			_Settings.Save();
		}

		public bool SaveSettings { get; set; }

		/// <summary>
		/// Also passed to the field chooser and image dialogs so their settings share this key.
		/// </summary>
		public string SettingsKey
		{
			get { return _Settings.SettingsKey; }
			set { _Settings.SettingsKey = value; }
		}

		/// <summary>
		/// Passed to CreateDocumentType when a new type is saved.
		/// </summary>
		bool _CreateFolderInStorage = true;
		public bool CreateFolderInStorage
		{
			get { return _CreateFolderInStorage; }
			set { _CreateFolderInStorage = value; }
		}

		/// <summary>
		/// A new type shows the typed name as soon as one is entered.
		/// </summary>
		protected override string CurrentDisplayName
		{
			get
			{
				if(IsNew && !string.IsNullOrWhiteSpace(_NameTextBox.Text))
				{
					return _NormalizeDisplayName(_NameTextBox.Text);
				}
				return base.CurrentDisplayName;
			}
		}

		/// <summary>
		/// Reacts to the user toggling auto-fill on a saved type. Stored scripts must be removed
		/// first; declining reverts the checkbox. Turning auto-fill on removes the custom
		/// DisplayName field from the server and the grid; turning it off adds one. The default
		/// view is rebuilt afterwards. New types only record the state, which _CreateDocumentType
		/// reads.
		/// </summary>
		private void _AutoFillNameCheckBox_CheckedChanged(object sender, EventArgs e)
		{

			if (_CancelUser)
			{
				_CancelUser = false;
				return;
			}

			if (_NeedSkipFirstCall)
			{
				_NeedSkipFirstCall = false;
				return;
			}

			// For new types the checkbox state is only read at creation time.
			if (IsNew)
			{
				return;
			}

			var scriptAttribute = ObjectHolder[PropertyTags.Scripts.Tag];

			if (scriptAttribute != null && scriptAttribute.Exists)
			{
				var res = MessageBox.Show(Resources.QuestionScriptRemovedText, CurrentDisplayName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (res == DialogResult.No)
				{
					_CancelUser = true;
					// Reverting raises CheckedChanged again; _CancelUser makes that call return at
					// once.
					_AutoFillNameCheckBox.Checked = !_AutoFillNameCheckBox.Checked;
					return;
				}

				ObjectHolder.Session.ObjectDataManager.DeleteProperties(new[] { ObjectHolder.Id }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { PropertyTags.Scripts.Tag } });
			}

			using (new SystemWaitCursor())
			{
				// Field description built from the holder's DisplayName attribute, used when
				// auto-fill is turned off.
				var prop = ObjectHolder[ObjectPropertyTags.DisplayName];
				var attributeDescription = prop.Attribute.AttributeDescription;
				var attDescriptions2 = ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new[] { prop.Attribute });

				var documentTypeFieldDescription = new DocumentTypeFieldDescription
				{
					AttributeDescription = attributeDescription,
					AttributeDescription2 = attDescriptions2[0]
				};


				if(_AutoFillNameCheckBox.Checked)
				{
					if (_FieldTypeEditorControl.CustomFields != null)
					{
						if (_FieldTypeEditorControl.CustomFields.Length != 0)
						{
							for (int i = 0; i < _FieldTypeEditorControl.CustomFields.Length; i++)
							{
								if (
									DS.TPropertyTagExtensions.IsEquals(_FieldTypeEditorControl.CustomFields[i].AttributeDescription.Tag,
										ObjectPropertyTags.DisplayName))
								{

									// Only the first custom DisplayName field is removed, then the
									// loop stops.
									ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id,
										PropertyTags.AttributesContainer, new[] { _FieldTypeEditorControl.CustomFields[i].AttributeDescription.AttributeOID });

									_FieldTypeEditorControl.RemoveFields(new[] { _FieldTypeEditorControl.CustomFields[i] });
									break;
								}

							}

						}
					}					
				}
				else
				{
					_AddField(documentTypeFieldDescription);
				}
				_UpdateViewAndCategoryForSavedDocumentType();
				_RefreshFieldsButtons();
				RaiseDirtyChanged(EventArgs.Empty);
			}

		}

		/// <summary>
		/// Both lookups return null when no action manager is attached; the FUIS variant gives the
		/// concrete action whose Checked and Text are changed.
		/// </summary>
		private IAction _FindActionByName(string name)
		{
			if(_ActionManager == null)
			{
				return null;
			}

			return _ActionManager.FindAction(name);
		}

		private Dravodor.FUIS.Action _FindFUISActionByName(string name)
		{
			if (_ActionManager == null)
			{
				return null;
			}

			return _ActionManager.FindFUISAction(name);
		}

		/// <summary>
		/// The base class handles the action first, then the matching handler of this form runs.
		/// The views-card and admin-view branches do not return, so the later comparisons are still
		/// evaluated.
		/// </summary>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);

			if(actionUniqueName == ActionAdvancedModeName)
			{
				_ActionAdvancedMode_Perform();
				return;
			}

			if(actionUniqueName == ActionSetupFieldsForCopyName)
			{
				_ActionSetupFieldsForCopy_Perform();
				return;
			}

			if(actionUniqueName == ActionCreateFolderThisTypeName)
			{
				_ActionCreateFolderThisType_Perform();
				return;
			}

            if (actionUniqueName == StandardActionNames.ActionSettingViewsCard)
                _ActionSettingViewsCard_Perform();

            if (actionUniqueName == StandardActionNames.ActionSettingAdminView)
                _ActionSettingAdminView_Perform();

			if (actionUniqueName == StandardActionNames.ActionEnableFolderExtendedProperties)
			{
				_ActionEnableExtendedProperties_Perform();
				return;
			}
		}

		#region designer

		/// <summary>
		/// Designer-built layout taken from resources. The checkbox, button, menu and name key
		/// handlers are wired here, apart from _AdviceEvents, so they stay attached across
		/// Shutdown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTypeForm));
			this._SplitContainer = new System.Windows.Forms.SplitContainer();
			this._FieldsGroupBox = new System.Windows.Forms.GroupBox();
			this._AutoFillNameCheckBox = new System.Windows.Forms.CheckBox();
			this._RemoveFieldButton = new System.Windows.Forms.Button();
			this._EditFieldButton = new System.Windows.Forms.Button();
			this._AddFieldButton = new System.Windows.Forms.Button();
			this._CreateFieldButton = new System.Windows.Forms.Button();
			this._FieldTypeEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl.FieldTypeEditorControl();
			this._FunctionsGroupBox = new System.Windows.Forms.GroupBox();
			this._FunctionsObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this._ParentsGroupBox = new System.Windows.Forms.GroupBox();
			this._CategoriesSelectorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl.CategoriesSelectorControl();
			this._MainSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this._ToolStrip = new System.Windows.Forms.ToolStrip();
			this._ToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this._DocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._FolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LibraryObjectReferenceValueEditorControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._NameTextBox = new System.Windows.Forms.TextBox();
			this._DescriptionTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
			this._SplitContainer.Panel1.SuspendLayout();
			this._SplitContainer.Panel2.SuspendLayout();
			this._SplitContainer.SuspendLayout();
			this._FieldsGroupBox.SuspendLayout();
			this._FunctionsGroupBox.SuspendLayout();
			this._ParentsGroupBox.SuspendLayout();
			this._MainSettingsGroupBox.SuspendLayout();
			this._ToolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _SplitContainer
			// 
			resources.ApplyResources(this._SplitContainer, "_SplitContainer");
			this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this._SplitContainer.Name = "_SplitContainer";
			// 
			// _SplitContainer.Panel1
			// 
			resources.ApplyResources(this._SplitContainer.Panel1, "_SplitContainer.Panel1");
			this._SplitContainer.Panel1.Controls.Add(this._FieldsGroupBox);
			// 
			// _SplitContainer.Panel2
			// 
			resources.ApplyResources(this._SplitContainer.Panel2, "_SplitContainer.Panel2");
			this._SplitContainer.Panel2.Controls.Add(this._FunctionsGroupBox);
			this._SplitContainer.Panel2.Controls.Add(this._ParentsGroupBox);
			// 
			// _FieldsGroupBox
			// 
			resources.ApplyResources(this._FieldsGroupBox, "_FieldsGroupBox");
			this._FieldsGroupBox.Controls.Add(this._AutoFillNameCheckBox);
			this._FieldsGroupBox.Controls.Add(this._RemoveFieldButton);
			this._FieldsGroupBox.Controls.Add(this._EditFieldButton);
			this._FieldsGroupBox.Controls.Add(this._AddFieldButton);
			this._FieldsGroupBox.Controls.Add(this._CreateFieldButton);
			this._FieldsGroupBox.Controls.Add(this._FieldTypeEditorControl);
			this._FieldsGroupBox.Name = "_FieldsGroupBox";
			this._FieldsGroupBox.TabStop = false;
			// 
			// _AutoFillNameCheckBox
			// 
			resources.ApplyResources(this._AutoFillNameCheckBox, "_AutoFillNameCheckBox");
			this._AutoFillNameCheckBox.Name = "_AutoFillNameCheckBox";
			this._AutoFillNameCheckBox.UseVisualStyleBackColor = true;
			this._AutoFillNameCheckBox.CheckedChanged += new System.EventHandler(this._AutoFillNameCheckBox_CheckedChanged);
			// 
			// _RemoveFieldButton
			// 
			resources.ApplyResources(this._RemoveFieldButton, "_RemoveFieldButton");
			this._RemoveFieldButton.Name = "_RemoveFieldButton";
			this._RemoveFieldButton.UseVisualStyleBackColor = true;
			this._RemoveFieldButton.Click += new System.EventHandler(this._RemoveFieldButton_Click);
			// 
			// _EditFieldButton
			// 
			resources.ApplyResources(this._EditFieldButton, "_EditFieldButton");
			this._EditFieldButton.Name = "_EditFieldButton";
			this._EditFieldButton.UseVisualStyleBackColor = true;
			this._EditFieldButton.Click += new System.EventHandler(this._EditFieldButton_Click);
			// 
			// _AddFieldButton
			// 
			resources.ApplyResources(this._AddFieldButton, "_AddFieldButton");
			this._AddFieldButton.Name = "_AddFieldButton";
			this._AddFieldButton.UseVisualStyleBackColor = true;
			this._AddFieldButton.Click += new System.EventHandler(this._AddFieldButton_Click);
			// 
			// _CreateFieldButton
			// 
			resources.ApplyResources(this._CreateFieldButton, "_CreateFieldButton");
			this._CreateFieldButton.Name = "_CreateFieldButton";
			this._CreateFieldButton.UseVisualStyleBackColor = true;
			this._CreateFieldButton.Click += new System.EventHandler(this._CreateFieldButton_Click);
			// 
			// _FieldTypeEditorControl
			// 
			resources.ApplyResources(this._FieldTypeEditorControl, "_FieldTypeEditorControl");
			this._FieldTypeEditorControl.Mode = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl.FieldTypeDataGridView.WorkMode.Default;
			this._FieldTypeEditorControl.Name = "_FieldTypeEditorControl";
			// 
			// _FunctionsGroupBox
			// 
			resources.ApplyResources(this._FunctionsGroupBox, "_FunctionsGroupBox");
			this._FunctionsGroupBox.Controls.Add(this._FunctionsObjectContainerControl);
			this._FunctionsGroupBox.Name = "_FunctionsGroupBox";
			this._FunctionsGroupBox.TabStop = false;
			// 
			// _FunctionsObjectContainerControl
			// 
			resources.ApplyResources(this._FunctionsObjectContainerControl, "_FunctionsObjectContainerControl");
			this._FunctionsObjectContainerControl.IsHorizontalSplitterMoved = false;
			this._FunctionsObjectContainerControl.IsVerticalSplitterMoved = false;
			this._FunctionsObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_FunctionsObjectContainerControl.LinkedDocumentParentOID")));
			this._FunctionsObjectContainerControl.Name = "_FunctionsObjectContainerControl";
			this._FunctionsObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			this._FunctionsObjectContainerControl.SaveSettings = false;
			this._FunctionsObjectContainerControl.ShowLinkedDocument = false;
			this._FunctionsObjectContainerControl.ViewSite = null;
			// 
			// _ParentsGroupBox
			// 
			resources.ApplyResources(this._ParentsGroupBox, "_ParentsGroupBox");
			this._ParentsGroupBox.Controls.Add(this._CategoriesSelectorControl);
			this._ParentsGroupBox.Name = "_ParentsGroupBox";
			this._ParentsGroupBox.TabStop = false;
			// 
			// _CategoriesSelectorControl
			// 
			resources.ApplyResources(this._CategoriesSelectorControl, "_CategoriesSelectorControl");
			this._CategoriesSelectorControl.Name = "_CategoriesSelectorControl";
			// 
			// _MainSettingsGroupBox
			// 
			resources.ApplyResources(this._MainSettingsGroupBox, "_MainSettingsGroupBox");
			this._MainSettingsGroupBox.Controls.Add(this._ToolStrip);
			this._MainSettingsGroupBox.Controls.Add(this._LibraryObjectReferenceValueEditorControl);
			this._MainSettingsGroupBox.Controls.Add(this.label5);
			this._MainSettingsGroupBox.Controls.Add(this.label1);
			this._MainSettingsGroupBox.Controls.Add(this._NameTextBox);
			this._MainSettingsGroupBox.Controls.Add(this._DescriptionTextBox);
			this._MainSettingsGroupBox.Controls.Add(this.label2);
			this._MainSettingsGroupBox.Name = "_MainSettingsGroupBox";
			this._MainSettingsGroupBox.TabStop = false;
			// 
			// _ToolStrip
			// 
			resources.ApplyResources(this._ToolStrip, "_ToolStrip");
			this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._ToolStripSplitButton});
			this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
			this._ToolStrip.Name = "_ToolStrip";
			// 
			// _ToolStripSplitButton
			// 
			resources.ApplyResources(this._ToolStripSplitButton, "_ToolStripSplitButton");
			this._ToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ToolStripSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._DocumentToolStripMenuItem,
			this._FolderToolStripMenuItem});
			this._ToolStripSplitButton.Name = "_ToolStripSplitButton";
			this._ToolStripSplitButton.ButtonClick += new System.EventHandler(this._ToolStripSplitButton_ButtonClick);
			// 
			// _DocumentToolStripMenuItem
			// 
			resources.ApplyResources(this._DocumentToolStripMenuItem, "_DocumentToolStripMenuItem");
			this._DocumentToolStripMenuItem.Name = "_DocumentToolStripMenuItem";
			this._DocumentToolStripMenuItem.Click += new System.EventHandler(this._DocumentToolStripMenuItem_Click);
			// 
			// _FolderToolStripMenuItem
			// 
			resources.ApplyResources(this._FolderToolStripMenuItem, "_FolderToolStripMenuItem");
			this._FolderToolStripMenuItem.Name = "_FolderToolStripMenuItem";
			this._FolderToolStripMenuItem.Click += new System.EventHandler(this._FolderToolStripMenuItem_Click);
			// 
			// _LibraryObjectReferenceValueEditorControl
			// 
			resources.ApplyResources(this._LibraryObjectReferenceValueEditorControl, "_LibraryObjectReferenceValueEditorControl");
			this._LibraryObjectReferenceValueEditorControl.Autocomplete = false;
			this._LibraryObjectReferenceValueEditorControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_LibraryObjectReferenceValueEditorControl.ButtonImageEdit")));
			this._LibraryObjectReferenceValueEditorControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_LibraryObjectReferenceValueEditorControl.ButtonImageOpen")));
			this._LibraryObjectReferenceValueEditorControl.ContentsRestriction = null;
			this._LibraryObjectReferenceValueEditorControl.DisableAutoselect = false;
			this._LibraryObjectReferenceValueEditorControl.DisplayAttributeTag = null;
			this._LibraryObjectReferenceValueEditorControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._LibraryObjectReferenceValueEditorControl.EnableSelectButton = false;
			this._LibraryObjectReferenceValueEditorControl.FormManager = null;
			this._LibraryObjectReferenceValueEditorControl.MinimumSize = new System.Drawing.Size(0, 21);
			this._LibraryObjectReferenceValueEditorControl.Name = "_LibraryObjectReferenceValueEditorControl";
			this._LibraryObjectReferenceValueEditorControl.ReadOnly = false;
			this._LibraryObjectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
			this._LibraryObjectReferenceValueEditorControl.SelectButtonOnly = false;
			this._LibraryObjectReferenceValueEditorControl.SelectIfContentMatched = false;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _NameTextBox
			// 
			resources.ApplyResources(this._NameTextBox, "_NameTextBox");
			this._NameTextBox.Name = "_NameTextBox";
			this._NameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._NameTextBox_KeyDown);
			// 
			// _DescriptionTextBox
			// 
			resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
			this._DescriptionTextBox.Name = "_DescriptionTextBox";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// DocumentTypeForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._SplitContainer);
			this.Controls.Add(this._MainSettingsGroupBox);
			this.Name = "DocumentTypeForm";
			this._SplitContainer.Panel1.ResumeLayout(false);
			this._SplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
			this._SplitContainer.ResumeLayout(false);
			this._FieldsGroupBox.ResumeLayout(false);
			this._FunctionsGroupBox.ResumeLayout(false);
			this._ParentsGroupBox.ResumeLayout(false);
			this._MainSettingsGroupBox.ResumeLayout(false);
			this._MainSettingsGroupBox.PerformLayout();
			this._ToolStrip.ResumeLayout(false);
			this._ToolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Owns the tooltip and error provider; disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl.CategoriesSelectorControl _CategoriesSelectorControl;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl.FieldTypeEditorControl _FieldTypeEditorControl;
		private System.Windows.Forms.GroupBox _MainSettingsGroupBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _NameTextBox;
		private System.Windows.Forms.TextBox _DescriptionTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox _ParentsGroupBox;
		private System.Windows.Forms.GroupBox _FieldsGroupBox;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _LibraryObjectReferenceValueEditorControl;
		private System.Windows.Forms.Button _RemoveFieldButton;
		private System.Windows.Forms.Button _EditFieldButton;
		private System.Windows.Forms.Button _AddFieldButton;
		private System.Windows.Forms.Button _CreateFieldButton;
		private System.Windows.Forms.SplitContainer _SplitContainer;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		private System.Windows.Forms.ToolStrip _ToolStrip;
		private System.Windows.Forms.ToolStripSplitButton _ToolStripSplitButton;
		private System.Windows.Forms.ToolStripMenuItem _DocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _FolderToolStripMenuItem;
		private System.Windows.Forms.GroupBox _FunctionsGroupBox;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _FunctionsObjectContainerControl;
		private System.Windows.Forms.CheckBox _AutoFillNameCheckBox;

		#endregion designer
	}
}
