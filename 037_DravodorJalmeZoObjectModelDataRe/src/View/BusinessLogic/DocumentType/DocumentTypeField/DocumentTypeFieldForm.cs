/*
 * Edits one field definition of a document type: display name, description, unique name, property
 * tag, value type with its type-specific settings, and for reference and dictionary types a stored
 * category. ActivateRoutine copies values from ObjectHolder into the controls, builds the type
 * list and the settings control through TypeSettingsHelper, and only then attaches the change
 * handlers, which pass each edit to the base class's ProcessValueChanged methods. CanSave runs
 * every validator and checks names for duplicates among sibling fields, taken from the parent
 * DocumentTypeForm or from the server. SaveRoutine writes the format and settings, SaveCompleted
 * rebuilds from the saved object and resets the dirty baselines, and Shutdown detaches the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;

using DS;

using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField
{
	[ToolboxItem(false), Browsable(false)]
	public class DocumentTypeFieldForm : BasePropertiesControl, System.Configuration.IPersistComponentSettings
	{
		/// <summary>
		/// Owns the type-specific settings control and the format, tag type and dirty state for the
		/// chosen field type; it is created once and re-initialized from ObjectHolder on activation
		/// and after each save.
		/// </summary>
		private readonly TypeSettingsHelper _TypeSettingsHelper;

		/// <summary>
		/// Full designer height of the additional settings group box, captured before the box is
		/// collapsed to 7 pixels; IsShowAdditionalSettings compares the current height against it.
		/// </summary>
		private int _ComboBoxHeight = 0;
		/// <summary>
		/// Tag ID and tag type as loaded from the object, or 0 when either property is missing;
		/// they are the baselines passed to ProcessValueChanged and are matched against the service
		/// tags that lock the form.
		/// </summary>
		private short _InitializeTagID = 0;
		private short _InitializeTagType = 0;
		private DS.OID _LibraryOID;
		private bool _TemplateField = false;
		private bool _InvalidTagIDFormat = false;
		/// <summary>
		/// Format as loaded, or -1 when the object had no Format property; FormatDirty compares it
		/// with the helper's current format, and SaveCompleted sends change notifications only when
		/// it is not -1.
		/// </summary>
		private int _InitializedFormat = -1;
		/// <summary>
		/// Persists whether the additional settings box is expanded, through the
		/// IPersistComponentSettings members below.
		/// </summary>
		private readonly Settings _Settings = new Settings();

		/// <summary>
		/// Used only as a set through ContainsKey: field types listed here show the category editor
		/// panel, and the values stay null.
		/// </summary>
		private readonly Dictionary<TypeSettingsControls.FieldType, object> _TypeFieldsForCategiryEdit =
			new Dictionary<TypeSettingsControls.FieldType, object>
				{
					{ TypeSettingsControls.FieldType.LinkedDocument, null },
					{ TypeSettingsControls.FieldType.LinkedDocuments, null },
					{ TypeSettingsControls.FieldType.LinkedDocumentsSingleLine, null },
					{ TypeSettingsControls.FieldType.Subdocument, null },
					{ TypeSettingsControls.FieldType.Subdocuments, null },
					{ TypeSettingsControls.FieldType.Dictionary, null },
					{ TypeSettingsControls.FieldType.MultiDictionary, null },
					{ TypeSettingsControls.FieldType.MultiDictionarySingleLine, null }
				};
		/// <summary>
		/// Default value form found in the same container by InstallInContainerComplete; stays null
		/// when that form is absent, and SaveCompleted then skips notifying it.
		/// </summary>
		private DefaultValueForm _DefaultValueForm = null;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox _FieldTypeComboBox;
		private System.Windows.Forms.TextBox _NameTextBox;
		private System.Windows.Forms.Label _FieldTypeLabel;
		private System.Windows.Forms.TextBox _DescriptionTextBox;
		private System.Windows.Forms.Label _DescriptionLabel;
		private System.Windows.Forms.Label _NameLabel;
		private System.Windows.Forms.SplitContainer _SplitContainer;
		private System.Windows.Forms.GroupBox _AdditionalSettingsGroupBox;
		private System.Windows.Forms.LinkLabel _AdditionalSettingsLinkLabel;
		private System.Windows.Forms.Button _CopyButton;
		private System.Windows.Forms.TextBox _TagTypeTextBox;
		private System.Windows.Forms.TextBox _TagIDTextBox;
		private System.Windows.Forms.Label _TagLabel;
		private System.Windows.Forms.TextBox _UniqueNameTextBox;
		private System.Windows.Forms.Label _UniqueNameLabel;
		private System.Windows.Forms.CheckBox _TemplateFieldСheckBox;
		private System.Windows.Forms.Panel _TypeSettingsPanel;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		private System.Windows.Forms.Label label1;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl objectReferenceValueEditorControl1;
		private System.Windows.Forms.Panel _CategoryEditPanel;
		private System.Windows.Forms.ToolTip _ToolTip;

		public DocumentTypeFieldForm()
		{
			// Controls must exist before the fonts are applied and before the group box height is
			// read below.
			InitializeComponent();
			FontApplier.ApplyFont(this);

			_TypeSettingsHelper = new TypeSettingsHelper();
			// Store the full height first, then collapse the box to 7 pixels, so the additional
			// settings start hidden and _ShowAdditionalSettings can restore the stored height.
			_ComboBoxHeight = _AdditionalSettingsGroupBox.Height;
			_AdditionalSettingsGroupBox.Size = new System.Drawing.Size(_AdditionalSettingsGroupBox.Width, 7);
		}

		#region Overrides of Control

		public override void Activate()
		{
			base.Activate();
			// The personal design mode action is hidden each time the form is activated.
			_HideButton();
		}

		private void _HideButton()
		{
			// Reaches the hosting container through the inplace form collection and hides the
			// design mode action only when both the container and the action are found.
			var container =(ObjectModel.DataRepresentation.Plugins.Forms.InplaceFormCollectionContainerControl)
				 (base.InplaceFormCollectionContainer as ObjectModel.DataRepresentation.Plugins.Forms.IInplaceForm).Control;
			if (container != null)
			{
				var designButton = container.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);
				if (designButton != null)
				{
					designButton.Visible = false;
				}
			}
		}

		#endregion Overrides of Control

		private void _FillComboBox()
		{
			// Items are added in display order, so index 0 is String;
			// _SelectFirstTypeInCombobBoxIfValueEmpty relies on this for new fields. Variant types
			// such as Int64 or DateUTC are not listed and are mapped onto these entries in
			// ReloadComboboxAndTypeControl.
			_FieldTypeComboBox.Items.Clear();

			_AddTypeToComboBox(TypeSettingsControls.FieldType.String);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.StringMultiLine);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Text);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Boolean);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Int);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Currency);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Date);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.DateTime);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Time);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Dictionary);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.MultiDictionary);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.LinkedDocument);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.LinkedDocuments);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Subdocument);
			_AddTypeToComboBox(TypeSettingsControls.FieldType.Subdocuments);
		}

		/// <summary>
		/// Maps each listed field type to its combo box index, rebuilt with every _FillComboBox
		/// call, so a stored type can be selected without scanning the items.
		/// </summary>
		private readonly Dictionary<TypeSettingsControls.FieldType, int> _FieldTypeToIndex = new Dictionary<TypeSettingsControls.FieldType, int>();
		/// <summary>
		/// Добавляет тип в комбобокс, для быстрого определения перехода используется <see cref="_FieldTypeToIndex"/>
		/// </summary>
		/// <param name="fieldType"></param>
		private void _AddTypeToComboBox(TypeSettingsControls.FieldType fieldType)
		{
			var newType = new FieldTypeDescription
								{
									FieldType = fieldType
								};
			var index = this._FieldTypeComboBox.Items.Add(newType);
			this._FieldTypeToIndex[fieldType] = index;
		}

		#region Overrides

		protected override void ActivateRoutine()
		{
			// Validation runs before anything else is loaded.
			ObjectModel.DataRepresentation.View.BusinessLogic.ExternalModuleBuisnesLogicFormValidator.ValidateByOID(this, ObjectHolder.Session);

			// Writable first, so the loading steps below can fill the controls;
			// ReloadComboboxAndTypeControl or SetEnabledStateForControls may lock them again
			// afterwards.
			Enabled = true; //при вставке в контрол контейнер он будет недоступед, дадим возможность корректно заполнять
			base.ActivateRoutine();

			if (IsNew)
			{
				// A new field starts with the type settings panel collapsed;
				// _RefreshTypeSettingsConstrols expands it once a type with a settings control is
				// chosen.
				_SplitContainer.Panel1Collapsed = true;
			} 
			if (ObjectHolder[PropertyTags.DisplayName].Exists)
			{
				_NameTextBox.Text = ObjectHolder[PropertyTags.DisplayName].StringValue;
			}
			else
			{
				_NameTextBox.Text = string.Empty;
			}

			if (ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName].Exists)
			{
				_UniqueNameTextBox.Text = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName].StringValue;
			}
			else
			{
				_UniqueNameTextBox.Text = string.Empty;
			}

			if (ObjectHolder[PropertyTags.Description].Exists)
			{
				_DescriptionTextBox.Text = ObjectHolder[PropertyTags.Description].StringValue;
			}
			else
			{
				_DescriptionTextBox.Text = string.Empty;
			}

			// Both the ID and the type must exist; if either is missing, both fall back to 0.
			if (ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId].Exists &&
				ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType].Exists)
			{
				_InitializeTagID = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId].ShortValue;
				_InitializeTagType =  ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType].ShortValue;
			}
			else
			{
				_InitializeTagID = 0;
				_InitializeTagType =  0;
			}

			// Shown as four hex digits, for example ID 26 appears as "0x001A"; _GetTagID and the
			// copy button depend on this "0x" plus four digit layout.
			_TagIDTextBox.Text = string.Format("0x{0:X4}", _InitializeTagID);
			_TagTypeTextBox.Text = string.Format("0x{0:X4}", _InitializeTagType);

			if (ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Format].Exists)
			{
				_InitializedFormat = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Format].IntValue;
			}
			// The library OID is set on the helper only after Initialize.
			_LibraryOID = GetLibraryOID();

			_TypeSettingsHelper.Initialize(ObjectHolder);
			_TypeSettingsHelper.LibraryOID = _LibraryOID;

			if (ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.TemplateField].Exists)
			{
				_TemplateField = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.TemplateField].BoolValue;
			}
			else
			{
				// With no stored flag, a new field counts as a template field and an existing one
				// does not.
				_TemplateField = this.IsNew;
			}
			RefreshTemplateFieldСheckBoxState();

			// The combo box is filled and selected before AdviceEvents, so setting SelectedIndex
			// here does not run _FieldTypeComboBox_SelectedIndexChanged.
			ReloadComboboxAndTypeControl();
			AdviceEvents();
			_RefreshCategoryEditor(TypeSettingsHelper.FormatToFieldType(ObjectHolder));

			// When the host asks for it, every editing control is locked after loading and the
			// additional settings are expanded.
			if (SetEnabledIfNeed)
			{
				SetEnabledStateForControls();	
			}

			// Added on every activation and removed in Shutdown.
			this.objectReferenceValueEditorControl1.OnValueChanged += new EventHandler(this.objectReferenceValueEditorControl1_OnValueChanged);
		}

		private void _RefreshCategoryEditor(TypeSettingsControls.FieldType fieldType)
		{
			// The category editor is shown only for the reference and dictionary types in
			// _TypeFieldsForCategiryEdit; for other types the method stops here.
			_CategoryEditPanel.Visible = _TypeFieldsForCategiryEdit.ContainsKey(fieldType);

			if (!_CategoryEditPanel.Visible)
			{
				return;
			}

			// The categories storage object is opened only long enough to read its container
			// attribute and point the editor at it; the using block disposes it afterwards.
			using (var categoryContainer = Session.OpenObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID))
			{
				var categoreContainerAttribure = categoryContainer.Category[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer];

				objectReferenceValueEditorControl1.DictionaryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID;
				objectReferenceValueEditorControl1.Attribute = categoreContainerAttribure;
				objectReferenceValueEditorControl1.DictionaryContainerContents = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer;
				// Cleared first, so a field without a stored category does not keep the previous
				// selection.
				objectReferenceValueEditorControl1.Value = null;
			}

			var valueHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentLibrary.DocumentLibrary.PropertyTags.Field.StoredCategory];
			if (valueHolder != null && valueHolder.Exists)
			{
				objectReferenceValueEditorControl1.Value = valueHolder.OID;
			}
		}

		private void ReloadComboboxAndTypeControl()
		{
			// The exact stored type, for example Int64Hex, is kept in oldFieldType for the
			// settings control, while fieldtype below holds only the combo box entry that stands
			// for it.
			var oldFieldType = TypeSettingsHelper.FormatToFieldType(ObjectHolder);

			if (oldFieldType == TypeSettingsControls.FieldType.System)
			{
				// A system field that already exists, or a new one that arrives with a nonzero tag
				// ID and type, becomes read-only with a single System entry, and the usual type
				// list is never built.
				if (!IsNew || 
					(IsNew && _InitializeTagID != 0 && _InitializeTagType != 0))
				{
					Enabled = false;

					_SplitContainer.Panel1Collapsed = true;
					_FieldTypeComboBox.Items.Clear();
					var index = _FieldTypeComboBox.Items.Add(Resources.System);
					_FieldTypeComboBox.SelectedIndex = index;
					return;
				}
			}
			_FillComboBox();

			TypeSettingsControls.FieldType fieldtype;
			// Variants fold into their base entry: Int16, Int64, Double and the hex forms show as
			// Int, the UTC forms as Date, Time or DateTime, and the single-line forms as their
			// multi-value entry.
			switch (oldFieldType)
			{
				case TypeSettingsControls.FieldType.Int:
				case TypeSettingsControls.FieldType.Double:
				case TypeSettingsControls.FieldType.Int16:
				case TypeSettingsControls.FieldType.Int16Hex:
				case TypeSettingsControls.FieldType.Int32Hex:
				case TypeSettingsControls.FieldType.Int64:
				case TypeSettingsControls.FieldType.Int64Hex:
					fieldtype = TypeSettingsControls.FieldType.Int;
					break;
				case TypeSettingsControls.FieldType.Date:
				case TypeSettingsControls.FieldType.DateUTC:
					fieldtype = TypeSettingsControls.FieldType.Date;
					break;
				case TypeSettingsControls.FieldType.Time:
				case TypeSettingsControls.FieldType.TimeUTC:
					fieldtype = TypeSettingsControls.FieldType.Time;
					break;
				case TypeSettingsControls.FieldType.DateTime:
				case TypeSettingsControls.FieldType.DateTimeUTC:
					fieldtype = TypeSettingsControls.FieldType.DateTime;
					break;
				case TypeSettingsControls.FieldType.MultiDictionarySingleLine:
					fieldtype = TypeSettingsControls.FieldType.MultiDictionary;
					break;
				case TypeSettingsControls.FieldType.LinkedDocumentsSingleLine:
					fieldtype = TypeSettingsControls.FieldType.LinkedDocuments;
					break;
				default:
					fieldtype = oldFieldType;
					break;
			}

			int newIndex;
			if (this._FieldTypeToIndex.TryGetValue(fieldtype, out newIndex))
			{
				this._FieldTypeComboBox.SelectedIndex = newIndex;
			}
			else
			{
				// A type with no combo box entry leaves nothing selected, which makes
				// _ValidateType fail until the user picks a type.
				this._FieldTypeComboBox.SelectedIndex = -1;
			}

			// Receives the exact stored type, not the folded one, so its variant settings are
			// kept.
			_ChangeTypeSettingsControl(oldFieldType);

			this._SetEnabledStateIfServiceTag();
		}

		/// <summary>
		/// Locks the type, unique name and tag ID when the loaded tag matches one of the tags
		/// listed below; ID and type must both match. The type settings panel is also collapsed.
		/// </summary>
		private void _SetEnabledStateIfServiceTag()
		{
			bool blocked = false;

			if (_InitializeTagID == PropertyTags.DisplayName.Id &&
				_InitializeTagType == PropertyTags.DisplayName.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.ObjectSize.Id &&
				_InitializeTagType == PropertyTags.ObjectSize.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.ObjectOID.Id &&
				_InitializeTagType == PropertyTags.ObjectOID.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.ObjectCategoryOID.Id &&
				_InitializeTagType == PropertyTags.ObjectCategoryOID.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID.Id &&
				_InitializeTagType == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.LockOwner.Id &&
				_InitializeTagType == PropertyTags.LockOwner.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.ObjectCreationTime.Id &&
				_InitializeTagType == PropertyTags.ObjectCreationTime.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_HAS_ATTACH.Id &&
				_InitializeTagType == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_HAS_ATTACH.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.ObjectModificationTime.Id &&
				_InitializeTagType == PropertyTags.ObjectModificationTime.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.UnlockTime.Id &&
				_InitializeTagType == PropertyTags.UnlockTime.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.ObjectHierarchy.Id &&
				_InitializeTagType == PropertyTags.ObjectHierarchy.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegDepartment.Tag.Id &&
				_InitializeTagType == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegDepartment.Tag.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == PropertyTags.ObjectReaded.Id &&
				_InitializeTagType == PropertyTags.ObjectReaded.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.Registrator.Tag.Id &&
				_InitializeTagType == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.Registrator.Tag.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_FLAG_ICON.Id &&
				_InitializeTagType == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_FLAG_ICON.Type)
			{
				blocked = true;
			}

			if (_InitializeTagID == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterContainer.Id &&
				_InitializeTagType == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags.FilterContainer.Type)
			{
				blocked = true;
			}

			// Parsed from its string form here instead of being taken from a schema constant.
			var possibleReplyTag = PropertyTag.FromString("0x0FF40003");
			if (_InitializeTagID == possibleReplyTag.Id &&
				_InitializeTagType == possibleReplyTag.Type)
			{
				blocked = true;
			}

			if (blocked)
			{
				_FieldTypeComboBox.Enabled = false;
				_UniqueNameTextBox.ReadOnly = true;
				_TagIDTextBox.ReadOnly = true;

				_SplitContainer.Panel1Collapsed = true;
			}
		}

		/// <summary>
		/// Taken from the Library property of the ACL parent when present; otherwise from the
		/// parent DocumentTypeForm, and Unspecified when no such form is found.
		/// </summary>
		private DS.OID GetLibraryOID()
		{
			if (ObjectHolder.ACLParent != null &&
				ObjectHolder.ACLParent[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.Library.Tag].Exists)
			{
				return ObjectHolder.ACLParent[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.Library.Tag].OID;
			}

			var form = _GetParentDocumentTypeForm();
			if (form == null)
			{
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			}

			return form.LibraryOID;
		}

		/// <summary>
		/// Handles two hostings: in a default window the document type form is looked up by its
		/// UniqueName in the inplace form collection, and otherwise the parent form itself is cast.
		/// Any missing link returns null.
		/// </summary>
		private DocumentTypeForm _GetParentDocumentTypeForm()
		{
			var elementForm = this.ViewSite.ContextForm as ObjectModel.DataRepresentation.Plugins.Forms.IForm2;
			if (elementForm == null)
			{
				return null;
			}
			var defaultWindowForm = elementForm.ParentForm as IDefaultWindowForm;
			if (defaultWindowForm != null)
			{
				var defaultInplaceFormCollection = defaultWindowForm.InplaceFormCollectionContainer;
				if (defaultInplaceFormCollection == null)
				{
					return null;
				}
				var formViews = defaultInplaceFormCollection.GetFormView(DocumentTypeForm.UniqueName);
				if (formViews == null)
				{
					return null;
				}
				return formViews.InplaceForm as DocumentTypeForm;
			}
			else
			{
				return elementForm.ParentForm as DocumentTypeForm;
			}
		}

		private void _ChangeTypeSettingsControl(FieldType fieldType)
		{
			// Skips the rebuild when the helper already shows this type, so reselecting the same
			// type keeps the current settings control and its edits.
			if (_TypeSettingsHelper.FieldType == fieldType)
			{
				return;
			}
			
			_RefreshTypeSettingsConstrols(fieldType);
		}

		private void _RefreshTypeSettingsConstrols(FieldType fieldType)
		{
			_TypeSettingsHelper.FieldType = fieldType;

			// The panel holds at most one settings control; a type without one collapses the split
			// panel instead.
			_TypeSettingsPanel.Controls.Clear();
			if (_TypeSettingsHelper.Control != null)
			{
				_TypeSettingsPanel.Controls.Add(_TypeSettingsHelper.Control);
				FontApplier.ApplyFont(_TypeSettingsPanel);
				if (_SplitContainer.Panel1Collapsed)
				{
					_SplitContainer.Panel1Collapsed = false;	
				}
			}
			else
			{
				_SplitContainer.Panel1Collapsed = true;
			}

			int block = _TypeSettingsHelper.ContolSize.Height;

			// The splitter sits below the settings control, plus room for larger interface text:
			// size 12 or more adds 32, 11 adds 24, 10 adds 16 and 9 adds 8, and smaller sizes add
			// nothing. For a 100-pixel control at size 14, the size is capped to 12 and the
			// splitter lands at 132.
			var size = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
			if (size > 12)
			{
				size = 12;
			}
			switch (size)
			{
				case 12:
					block += 32;
					break;
				case 11:
					block += 24;
					break;
				case 10:
					block += 16;
					break;
				case 9:
					block += 8;
					break;
			}
			_SplitContainer.SplitterDistance = block;

			_SetDictionaryNameIfNeed();
		}

		private void _SetDictionaryNameIfNeed()
		{
			// Only new fields seed the dictionary settings control with the field's trimmed
			// display name; existing fields keep their dictionary name.
			if (!ObjectHolder.IsNew)
			{
				return;
			}

			var dictionaryControl = _TypeSettingsHelper.Control as DictionarySettingsControl;
			if (dictionaryControl != null)
			{
				dictionaryControl.DictionaryName = NameText;
			}
		}

		public override bool Dirty
		{
			get
			{
				// A read-only form never reports changes, so after Shutdown or a system field lock
				// nothing is offered for saving.
				if (!Enabled)
				{
					return false;
				}

				return 
					base.Dirty ||
					_TypeSettingsHelper.Dirty ||
					FormatDirty;
			}
		}

		public override bool CanSave
		{
			get
			{
				// Before activation the controls hold no loaded data, so only the base class
				// decides.
				if (!Activated) 
					return base.CanSave;				

				// The non-short-circuiting &= runs every validator, so each one sets or clears its
				// own error icon even after an earlier check has failed.
				bool valid = true;
				valid &= _ValidateName(true);
				valid &= _ValidateUniueName(true);
				valid &= _ValidateType();
				valid &= _TypeSettingsHelper.CanSave;

				// A tag ID that failed to parse in _TagIDProcessValueChanged also blocks saving.
				return base.CanSave && valid && !_InvalidTagIDFormat;
			}
		}

		private bool _ValidateType()
		{
			if (_FieldTypeComboBox.SelectedIndex == -1)
			{
				_ErrorProvider.SetError(_FieldTypeComboBox, Resources.TypeInvalid);
				_ErrorProvider.SetIconPadding(_FieldTypeComboBox, -32);

				return false;
			}

			_ErrorProvider.SetError(_FieldTypeComboBox, string.Empty);
			return true;
		}

		private bool _ValidateUniueName(bool validateExist)
		{
			// An empty unique name passes, because SaveRoutine builds one from the display name; a
			// duplicate also expands the additional settings box so its error icon can be seen.
			if (!string.IsNullOrWhiteSpace(UniqueNameText) && 
				validateExist &&
				_FieldWithNameExist(UniqueNameText, true))
			{
				_ShowAdditionalSettings(true);

				_ErrorProvider.SetError(_UniqueNameTextBox, Resources.FieldWithNameAlreadyExists);
				_ErrorProvider.SetIconPadding(_UniqueNameTextBox, -17);
				return false;
			}

			_ErrorProvider.SetError(_UniqueNameTextBox, string.Empty);
			return true;
		}

		private bool _ValidateName(bool validateExist)
		{
			// The name is trimmed by NameText, so whitespace alone counts as empty. Duplicates are
			// checked only when validateExist is true, which the TextChanged handler passes as
			// false to avoid a lookup per keystroke.
			if (string.IsNullOrEmpty(NameText))
			{
				_ErrorProvider.SetError(_NameTextBox, Resources.NameInvalid);
				_ErrorProvider.SetIconPadding(_NameTextBox, -17);
				return false;
			}

			if (validateExist && 
				_FieldWithNameExist(NameText, false))
			{
				_ErrorProvider.SetError(_NameTextBox, Resources.FieldWithNameAlreadyExists);
				_ErrorProvider.SetIconPadding(_NameTextBox, -17);
				return false;
			}

			_ErrorProvider.SetError(_NameTextBox, string.Empty);
			return true;
		}

		/// <summary>
		/// Compares case-insensitively against the unique names or display names of the sibling
		/// fields, skipping the field with this object's OID, so a field never clashes with itself.
		/// With no holder or parent the answer is false.
		/// </summary>
		private bool _FieldWithNameExist(string fieldUniqueName, bool uniqueName)
		{
			if (this.ObjectHolder == null ||
				this.ObjectHolder.Parent == null)
			{
				return false;
			}

			// A new parent, or one without an attributes container, has no fields on the server
			// yet, so the siblings are taken from the field descriptions held by the parent
			// document type form.
			if (ObjectHolder.Parent.IsNew ||
				!ObjectHolder.Parent[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer].Exists)
			{
				var form = _GetParentDocumentTypeForm();
				if (form == null)
				{
					return false;
				}

				foreach (DocumentTypeFieldDescription attributeDescription in form.DocuumentTypeFields)
				{
					string name = uniqueName ? attributeDescription.AttributeDescription.Name : attributeDescription.AttributeDescription.DisplayName;
					if (string.Compare(fieldUniqueName, name, true) == 0 &&
						!OIDExtensions.IsEquals(attributeDescription.AttributeDescription.AttributeOID, this.ObjectHolder.Id))
					{
						return true;
					}
				}
			}
			else
			{
				var formFields = this.ObjectHolder.Parent[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer].OIDs;
				if (formFields.Length == 0)
				{
					return false;
				}

				// One property is fetched for every field OID in a single call; a missing result
				// or one whose length differs from the OID list is treated as no duplicate.
				var attributesData = this.ObjectHolder.Session.GetObjectsProperties(
					formFields,
					new TPropertyTag[]
						{
							uniqueName ? Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName : PropertyTags.DisplayName
						});
				if (attributesData == null ||
					attributesData.Length != formFields.Length)
				{
					return false;
				}

				for (int i = 0; i < formFields.Length; i++)
				{
					if (attributesData[i] != null &&
						attributesData[i].Length == 1 &&
						attributesData[i][0].Exists)
					{
						// Unique names are read as wide strings and display names as narrow
						// strings.
						string prohibitedName = uniqueName ? attributesData[i][0].Property.GetwstrVal() : attributesData[i][0].Property.GetstrVal();
						if (string.Compare(fieldUniqueName, prohibitedName, true) == 0 &&
							!OIDExtensions.IsEquals(formFields[i], this.ObjectHolder.Id))
						{
							return true;
						}
					}
				}
				return false;
			}
			return false;
		}

		#endregion

		#region AdviceEvents

		/// <summary>
		/// Each handler added here is removed in _UnadviceEvents; the two lists must stay in step,
		/// or handlers will pile up across activations.
		/// </summary>
		private void AdviceEvents()
		{
			_NameTextBox.TextChanged += new EventHandler(_NameTextBox_TextChanged);
			_DescriptionTextBox.TextChanged += new EventHandler(_DescriptionTextBox_TextChanged);
			_UniqueNameTextBox.TextChanged += new EventHandler(_UniqueNameTextBox_TextChanged);
			_CopyButton.Click += new EventHandler(_CopyButton_Click);
			_TypeSettingsHelper.ValueChanged += new EventHandler(_TypeSettingsHelper_ValueChanged);
			_FieldTypeComboBox.SelectedIndexChanged += new EventHandler(_FieldTypeComboBox_SelectedIndexChanged);
			_TagIDTextBox.TextChanged += new EventHandler(_TagIDTextBox_TextChanged);
			_AdditionalSettingsLinkLabel.Click += new EventHandler(_AdditionalSettingsLinkLabel_Click);
			_TemplateFieldСheckBox.CheckedChanged += new EventHandler(_TemplateFieldСheckBox_CheckedChanged);
		}

		private void _TemplateFieldСheckBox_CheckedChanged(object sender, EventArgs e)
		{
			RefreshTemplateFieldСheckBoxState();
		}

		private void RefreshTemplateFieldСheckBoxState()
		{
			// Sets the box from the stored _TemplateField flag.
			_TemplateFieldСheckBox.CheckState = _TemplateField? CheckState.Checked : CheckState.Unchecked;
		}

		private void _AdditionalSettingsLinkLabel_Click(object sender, EventArgs e)
		{
			_ShowAdditionalSettings(!IsShowAdditionalSettings);
		}

		private bool IsShowAdditionalSettings
		{
			get
			{
				// The box counts as shown only while it is exactly the height captured in the
				// constructor.
				return _AdditionalSettingsGroupBox.Height == _ComboBoxHeight;
			}
		}

		private void _ShowAdditionalSettings(bool show)
		{
			if (show)
			{
				_AdditionalSettingsGroupBox.Height = _ComboBoxHeight;
			}
			else
			{
				_AdditionalSettingsGroupBox.Height = 7;
			}
		}

		private void _TagIDTextBox_TextChanged(object sender, EventArgs e)
		{
			_TagIDProcessValueChanged();
		}

		private void _TagIDProcessValueChanged()
		{
			// Any parse failure, including text shorter than two characters or text that is not
			// hex, is caught here and marks the tag ID invalid, which CanSave then rejects. The
			// error icon is moved left past the whole text box.
			try
			{
				base.ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId, _InitializeTagID, _GetTagID());
				_InvalidTagIDFormat = false;
				_ErrorProvider.SetError(_TagIDTextBox, string.Empty);
			}
			catch
			{
				_InvalidTagIDFormat = true;
				_ErrorProvider.SetError(_TagIDTextBox, Resources.InvalidFormat);
				_ErrorProvider.SetIconPadding(_TagIDTextBox, -(_TagIDTextBox.Size.Width + 17));
			}
		}

		private short _GetTagID()
		{
			// Drops the two-character prefix and reads the rest as hex into a short, for example
			// "0x001A" gives 26.
			return
				short.Parse(_TagIDTextBox.Text.Substring(2), System.Globalization.NumberStyles.HexNumber);
		}

		private void _FieldTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Validated before the cast, so clearing the selection still shows the error icon.
			_ValidateType();
			var newType = _FieldTypeComboBox.SelectedItem as FieldTypeDescription;
			if (newType == null)
			{
				return;
			}

			var fieldType = newType.FieldType;
			_ChangeTypeSettingsControl(fieldType);
			// Order matters: the settings control is switched first so the helper reports the tag
			// type of the new type, then the category editor follows the new type.
			_RefreshTagType();
			_RefreshCategoryEditor(fieldType);
		}

		private void _RefreshTagType()
		{
			// The tag type box shows the helper's current tag type in the same "0x" plus four hex
			// digit form, and the change is recorded against the loaded type.
			_TagTypeTextBox.Text = string.Format("0x{0:X4}", _TypeSettingsHelper.TagType);
			base.ProcessValueChanged(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType, _InitializeTagType, _TypeSettingsHelper.TagType);
		}

		private void _TypeSettingsHelper_ValueChanged(object sender, EventArgs e)
		{
			_RefreshTagType();
			// Settings edits change the tag type and Dirty, so both are refreshed here.
			base.RaiseDirtyChanged(EventArgs.Empty);
		}

		private void _UnadviceEvents()
		{
			_NameTextBox.TextChanged -= new EventHandler(_NameTextBox_TextChanged);
			_DescriptionTextBox.TextChanged -= new EventHandler(_DescriptionTextBox_TextChanged);
			_UniqueNameTextBox.TextChanged -= new EventHandler(_UniqueNameTextBox_TextChanged);
			_CopyButton.Click -= new EventHandler(_CopyButton_Click);
			_TypeSettingsHelper.ValueChanged -= new EventHandler(_TypeSettingsHelper_ValueChanged);
			_FieldTypeComboBox.SelectedIndexChanged -= new EventHandler(_FieldTypeComboBox_SelectedIndexChanged);
			_TagIDTextBox.TextChanged -= new EventHandler(_TagIDTextBox_TextChanged);
			_AdditionalSettingsLinkLabel.Click -= new EventHandler(_AdditionalSettingsLinkLabel_Click);
			_TemplateFieldСheckBox.CheckedChanged -= new EventHandler(_TemplateFieldСheckBox_CheckedChanged);
		}

		private void _NameTextBox_TextChanged(object sender, EventArgs e)
		{
			_ValidateName(false);
			// For a new field, typing a name selects the first type, String, when nothing is
			// chosen yet.
			this._SelectFirstTypeInCombobBoxIfValueEmpty();
			base.ProcessStringValueChanged(NameText, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
			_TypeSettingsHelper.FieldDisplayName = NameText;
		}

		private void _SelectFirstTypeInCombobBoxIfValueEmpty()
		{
			if (this._FieldTypeComboBox.SelectedIndex == -1 && this.IsNew && this._FieldTypeComboBox.Items.Count != 0)
			{
				this._FieldTypeComboBox.SelectedIndex = 0;
			}
		}

		private void _DescriptionTextBox_TextChanged(object sender, EventArgs e)
		{
			base.ProcessStringValueChanged(_DescriptionTextBox.Text, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.Description);
		}

		private void _UniqueNameTextBox_TextChanged(object sender, EventArgs e)
		{
			_ValidateUniueName(false);
			base.ProcessStringValueChanged(UniqueNameText, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
		}

		#endregion

		#region Hook

		public override void Shutdown()
		{
			// After the base shutdown the form becomes read-only and stops auto-locking, so Dirty
			// and SaveRoutine do nothing from here on.
			base.Shutdown();
			Enabled = false;
			_SetEnabledIfNeed = false;
			this.objectReferenceValueEditorControl1.OnValueChanged -= new EventHandler(this.objectReferenceValueEditorControl1_OnValueChanged);
			this._UnadviceEvents();
		}

		private void _CopyButton_Click(object sender, EventArgs e)
		{
			// Copies ID and type joined into one tag, for example "0x001A" and "0x001F" give
			// "0x001A001F". Text not in the six-character layout puts an empty string on the
			// clipboard.
			if (string.IsNullOrEmpty(_TagIDTextBox.Text) ||
				string.IsNullOrEmpty(_TagTypeTextBox.Text) ||
				_TagIDTextBox.Text.Length != 6 || 
				_TagTypeTextBox.Text.Length != 6)
			{
				_SetSetToClipboard(string.Empty);
				return;
			}

			string tag = _TagIDTextBox.Text + _TagTypeTextBox.Text.Substring(2);

			// With Shift held, the tag is copied as its decimal Int32 form; a conversion error is
			// shown in an exception form.
			if ((ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				try
				{
					int decimalTag = PropertyTag.ToInt32(PropertyTag.FromString(tag));
					_SetSetToClipboard(decimalTag.ToString());
				}
				catch (Exception exception)
				{
					Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exception, _CopyButton.Text);
				}
			}
			else
			{
				_SetSetToClipboard(tag);
			}
		}

		private void _SetSetToClipboard(string text)
		{
			// Clipboard failures are ignored.
			try
			{
				Clipboard.SetText(text);
			}
			catch
			{
			}
		}

		#endregion Hook

		#region Overrides of Control

		/// <summary>
		/// Save routine
		/// </summary>
		protected override void SaveRoutine()
		{
			// Read-only forms save nothing; the format is written only when it differs from the
			// loaded one.
			if (!Enabled)
			{
				return;
			}

			//если формат изменен и поля с данным тегом уже созданы, он не будет сохранен.
			if (FormatDirty)
			{
				ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Format].IntValue = _TypeSettingsHelper.Format;
			}

			_TypeSettingsHelper.FillObjectHolder(ObjectHolder);

			if (IsNew)
			{
				// For a new field the tag ID is pushed again in case it was never edited, and
				// Inheritable and TemplateField are forced to true.
				_TagIDProcessValueChanged();
				ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Inheritable].BoolValue = true;
				ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.TemplateField].BoolValue = true;
			}

			// An empty unique name is filled from the display name; if that name is taken, this
			// control's hash code is appended, for example "Amount" becomes "Amount.x12345678".
			// Setting the text box runs its TextChanged handler, so the name is recorded before
			// base.SaveRoutine.
			if (string.IsNullOrEmpty(UniqueNameText))
			{
				string name = NameText;
				if (_FieldWithNameExist(NameText, true))
				{
					name = string.Format("{0}.x{1}", NameText, GetHashCode());
				}
				_UniqueNameTextBox.Text = name;
			}
			base.SaveRoutine();
		}

		public override void SaveCompleted()
		{
			// Rebuilds from the saved object: type, category editor, helper state and settings
			// control, in that order.
			if (!Enabled)
			{
				return;
			}
			base.SaveCompleted();
			_TypeSettingsHelper.FieldType = TypeSettingsHelper.FormatToFieldType(ObjectHolder);
			_RefreshCategoryEditor(_TypeSettingsHelper.FieldType);
			_TypeSettingsHelper.Initialize(ObjectHolder);
			_RefreshTypeSettingsConstrols(_TypeSettingsHelper.FieldType);

			// Notifications go out only when a format existed at load and the settings or format
			// changed; a format change also marks the default value form for a cache reset and
			// raises OnFieldChanged.
			if (_InitializedFormat != -1)
			{
				if (_TypeSettingsHelper.Dirty || FormatDirty)
				{
					if (_DefaultValueForm != null)
					{
						_DefaultValueForm.IsActivated = false;
						_DefaultValueForm.FormatDirty = FormatDirty;
						_DefaultValueForm.InvalidateCategoryCacheIfNeed = FormatDirty;
					}

					if (FormatDirty)
					{
						FireFieldChanged();
					}
				}
			}

			// The saved values become the new baselines, so FormatDirty turns false and later
			// edits compare against them.
			_InitializedFormat = _TypeSettingsHelper.Format;
			_InitializeTagType = _TypeSettingsHelper.TagType;
			// Writes the trimmed name back into the box, which runs its TextChanged handler.
			_NameTextBox.Text = NameText;
		}

		#endregion

		/// <summary>
		/// True when the helper's format differs from the loaded one; with no stored format, the
		/// baseline is -1.
		/// </summary>
		public bool FormatDirty
		{
			get
			{
				return _InitializedFormat != _TypeSettingsHelper.Format;
			}
		}

		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);

			// Any views forms in the same container are disabled while this form is installed.
			var viewsForms = InplaceFormCollectionContainer.FindFormView(ObjectWithAttributiveViews.Attributes.Views.Name);
			if (viewsForms != null)
			{
				foreach (var viewsForm in viewsForms)
				{
					viewsForm.Enabled = false;
				}
			}

			base.InstallInContainerComplete(inplaceFormView);

			// Only the first default value form found is kept for SaveCompleted.
			var defaultCategoryForm = InplaceFormCollectionContainer.FindFormView(DefaultValueForm.UniqueName);

			if (defaultCategoryForm == null ||
				defaultCategoryForm.Length == 0)
			{
				return;
			}

			var formViewValue = defaultCategoryForm[0];
			if (formViewValue == null)
			{
				return;
			}

			_DefaultValueForm = formViewValue.InplaceForm as DefaultValueForm;
		}

		#region Implementation of IPersistComponentSettings

		public void LoadComponentSettings()
		{
			// Restores the saved expanded or collapsed state of the additional settings box.
			_ShowAdditionalSettings(_Settings.ShowAdditionalSettings);
		}

		public void ResetComponentSettings()
		{
			_Settings.Reset();
		}

		public void SaveComponentSettings()
		{
			_Settings.ShowAdditionalSettings = IsShowAdditionalSettings;
			_Settings.Save();
		}

		public bool SaveSettings
		{
			get
			{
				return _SaveSettings;
			}
			set
			{
				_SaveSettings = value;
			}
		}
		private bool _SaveSettings = false;

		public string SettingsKey
		{
			get
			{
				return _Settings.SettingsKey;
			}
			set
			{
				_Settings.SettingsKey = value;
			}
		}

		#endregion


		/// <summary>
		/// Hides the inherited Enabled member: it reads and sets the read-only state of the editing
		/// controls only, and reading it looks at the name box alone.
		/// </summary>
		private bool Enabled
		{
			get
			{
				return !_NameTextBox.ReadOnly;
			}
			set
			{
				_NameTextBox.ReadOnly = !value;
				_DescriptionTextBox.ReadOnly = !value;
				_FieldTypeComboBox.Enabled = value;
				_UniqueNameTextBox.ReadOnly = !value;
				_TagIDTextBox.ReadOnly = !value;
			}
		}

		/// <summary>
		/// When set before activation, ActivateRoutine locks every control through
		/// SetEnabledStateForControls; Shutdown clears it.
		/// </summary>
		public bool SetEnabledIfNeed
		{
			get
			{
				return _SetEnabledIfNeed;
			}
			set
			{
				_SetEnabledIfNeed = value;
			}
		}
		private bool _SetEnabledIfNeed;

		private void SetEnabledStateForControls()
		{
			// Leaves the copy button usable and expands the additional settings, so the tag can
			// still be read and copied while nothing else is editable.
			_NameTextBox.ReadOnly = true;
			_DescriptionTextBox.ReadOnly = true;
			_FieldTypeComboBox.Enabled = false;
			_UniqueNameTextBox.ReadOnly = true;
			_TagIDTextBox.ReadOnly = true;
			_TemplateFieldСheckBox.Enabled = false;
			_CopyButton.Enabled = true;
			if (_TypeSettingsHelper != null && _TypeSettingsHelper.Control != null)
			{
				_TypeSettingsHelper.Control.Enabled = false;
			}

			_ShowAdditionalSettings(true);
		}


		/// <summary>
		/// Trimmed text; validation, duplicate checks and saving all use this instead of the raw
		/// text box value.
		/// </summary>
		private string NameText
		{
			get
			{
				return _NameTextBox.Text.Trim();
			}
		}

		private string UniqueNameText
		{
			get
			{
				return _UniqueNameTextBox.Text.Trim();
			}
		}


		/// <summary>
		/// Raised from SaveCompleted when a saved field changed its format.
		/// </summary>
		public event FieldChanged OnFieldChanged;

		private void FireFieldChanged()
		{
			if (OnFieldChanged != null)
			{
				OnFieldChanged(this, new FieldChangedEventArgs());
			}
		}


		public delegate void FieldChanged(object sender, FieldChangedEventArgs e);
		
		/// <summary>
		/// Carries no data; subscribers learn only that the sender's field changed.
		/// </summary>
		public class FieldChangedEventArgs : EventArgs
		{
		}

		private void objectReferenceValueEditorControl1_OnValueChanged(object sender, EventArgs e)
		{
			// Clearing the editor writes nothing; a chosen OID is recorded under both named
			// properties.
			if (this.objectReferenceValueEditorControl1.Value == null)
			{
				return;
			}

			this.ProcessOIDValueChanged((DS.OID)this.objectReferenceValueEditorControl1.Value, "Contained objects category");
			this.ProcessOIDValueChanged((DS.OID)this.objectReferenceValueEditorControl1.Value, "View category");
		}

		/// <summary>
		/// The full type name serves as this form's key when it is looked up among inplace form
		/// views.
		/// </summary>
		public static string UniqueName = typeof(DocumentTypeFieldForm).FullName;

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Looks up each control's resources under its name plus ".Error", ".IconAlignment",
		/// ".IconPadding" and ".ToolTip".
		/// </summary>
		private void _ApplyErrorAndToolTipResources(System.ComponentModel.ComponentResourceManager resources, System.Windows.Forms.Control control, string name)
		{
			this._ErrorProvider.SetError(control, resources.GetString(name + ".Error"));
			this._ErrorProvider.SetIconAlignment(control, (System.Windows.Forms.ErrorIconAlignment)resources.GetObject(name + ".IconAlignment"));
			this._ErrorProvider.SetIconPadding(control, (int)resources.GetObject(name + ".IconPadding"));
			this._ToolTip.SetToolTip(control, resources.GetString(name + ".ToolTip"));
		}

		/// <summary>
		/// The resource items put into the type combo box here are replaced by _FillComboBox during
		/// activation.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTypeFieldForm));
			this._SplitContainer = new System.Windows.Forms.SplitContainer();
			this._TypeSettingsPanel = new System.Windows.Forms.Panel();
			this._AdditionalSettingsLinkLabel = new System.Windows.Forms.LinkLabel();
			this._AdditionalSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this._CategoryEditPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.objectReferenceValueEditorControl1 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._TemplateFieldСheckBox = new System.Windows.Forms.CheckBox();
			this._CopyButton = new System.Windows.Forms.Button();
			this._TagTypeTextBox = new System.Windows.Forms.TextBox();
			this._TagIDTextBox = new System.Windows.Forms.TextBox();
			this._TagLabel = new System.Windows.Forms.Label();
			this._UniqueNameTextBox = new System.Windows.Forms.TextBox();
			this._UniqueNameLabel = new System.Windows.Forms.Label();
			this._FieldTypeComboBox = new System.Windows.Forms.ComboBox();
			this._NameTextBox = new System.Windows.Forms.TextBox();
			this._FieldTypeLabel = new System.Windows.Forms.Label();
			this._DescriptionTextBox = new System.Windows.Forms.TextBox();
			this._DescriptionLabel = new System.Windows.Forms.Label();
			this._NameLabel = new System.Windows.Forms.Label();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
			this._SplitContainer.Panel1.SuspendLayout();
			this._SplitContainer.Panel2.SuspendLayout();
			this._SplitContainer.SuspendLayout();
			this._AdditionalSettingsGroupBox.SuspendLayout();
			this._CategoryEditPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _SplitContainer
			// 
			resources.ApplyResources(this._SplitContainer, "_SplitContainer");
			this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this._SplitContainer.Name = "_SplitContainer";
			this._ApplyErrorAndToolTipResources(resources, this._SplitContainer, "_SplitContainer");
			// 
			// _SplitContainer.Panel1
			// 
			resources.ApplyResources(this._SplitContainer.Panel1, "_SplitContainer.Panel1");
			this._SplitContainer.Panel1.Controls.Add(this._TypeSettingsPanel);
			this._ApplyErrorAndToolTipResources(resources, this._SplitContainer.Panel1, "_SplitContainer.Panel1");
			// 
			// _SplitContainer.Panel2
			// 
			resources.ApplyResources(this._SplitContainer.Panel2, "_SplitContainer.Panel2");
			this._SplitContainer.Panel2.Controls.Add(this._AdditionalSettingsLinkLabel);
			this._SplitContainer.Panel2.Controls.Add(this._AdditionalSettingsGroupBox);
			this._ApplyErrorAndToolTipResources(resources, this._SplitContainer.Panel2, "_SplitContainer.Panel2");
			// 
			// _TypeSettingsPanel
			// 
			resources.ApplyResources(this._TypeSettingsPanel, "_TypeSettingsPanel");
			this._TypeSettingsPanel.Name = "_TypeSettingsPanel";
			this._ApplyErrorAndToolTipResources(resources, this._TypeSettingsPanel, "_TypeSettingsPanel");
			// 
			// _AdditionalSettingsLinkLabel
			// 
			resources.ApplyResources(this._AdditionalSettingsLinkLabel, "_AdditionalSettingsLinkLabel");
			this._AdditionalSettingsLinkLabel.Name = "_AdditionalSettingsLinkLabel";
			this._AdditionalSettingsLinkLabel.TabStop = true;
			this._ApplyErrorAndToolTipResources(resources, this._AdditionalSettingsLinkLabel, "_AdditionalSettingsLinkLabel");
			// 
			// _AdditionalSettingsGroupBox
			// 
			resources.ApplyResources(this._AdditionalSettingsGroupBox, "_AdditionalSettingsGroupBox");
			this._AdditionalSettingsGroupBox.Controls.Add(this._CategoryEditPanel);
			this._AdditionalSettingsGroupBox.Controls.Add(this._TemplateFieldСheckBox);
			this._AdditionalSettingsGroupBox.Controls.Add(this._CopyButton);
			this._AdditionalSettingsGroupBox.Controls.Add(this._TagTypeTextBox);
			this._AdditionalSettingsGroupBox.Controls.Add(this._TagIDTextBox);
			this._AdditionalSettingsGroupBox.Controls.Add(this._TagLabel);
			this._AdditionalSettingsGroupBox.Controls.Add(this._UniqueNameTextBox);
			this._AdditionalSettingsGroupBox.Controls.Add(this._UniqueNameLabel);
			this._AdditionalSettingsGroupBox.Name = "_AdditionalSettingsGroupBox";
			this._AdditionalSettingsGroupBox.TabStop = false;
			this._ApplyErrorAndToolTipResources(resources, this._AdditionalSettingsGroupBox, "_AdditionalSettingsGroupBox");
			// 
			// _CategoryEditPanel
			// 
			resources.ApplyResources(this._CategoryEditPanel, "_CategoryEditPanel");
			this._CategoryEditPanel.Controls.Add(this.label1);
			this._CategoryEditPanel.Controls.Add(this.objectReferenceValueEditorControl1);
			this._CategoryEditPanel.Name = "_CategoryEditPanel";
			this._ApplyErrorAndToolTipResources(resources, this._CategoryEditPanel, "_CategoryEditPanel");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this._ApplyErrorAndToolTipResources(resources, this.label1, "label1");
			// 
			// objectReferenceValueEditorControl1
			// 
			resources.ApplyResources(this.objectReferenceValueEditorControl1, "objectReferenceValueEditorControl1");
			this.objectReferenceValueEditorControl1.Autocomplete = false;
			this.objectReferenceValueEditorControl1.DisableAutoselect = false;
			this.objectReferenceValueEditorControl1.DisplayAttributeTag = null;
			this.objectReferenceValueEditorControl1.FormManager = null;
			this.objectReferenceValueEditorControl1.Name = "objectReferenceValueEditorControl1";
			this.objectReferenceValueEditorControl1.ReadOnly = false;
			this.objectReferenceValueEditorControl1.RecursiveDictionaryQuery = false;
			this.objectReferenceValueEditorControl1.SelectButtonOnly = false;
			this.objectReferenceValueEditorControl1.SelectIfContentMatched = false;
			this._ApplyErrorAndToolTipResources(resources, this.objectReferenceValueEditorControl1, "objectReferenceValueEditorControl1");
			// 
			// _TemplateFieldСheckBox
			// 
			resources.ApplyResources(this._TemplateFieldСheckBox, "_TemplateFieldСheckBox");
			this._TemplateFieldСheckBox.Name = "_TemplateFieldСheckBox";
			this._TemplateFieldСheckBox.UseVisualStyleBackColor = true;
			this._ApplyErrorAndToolTipResources(resources, this._TemplateFieldСheckBox, "_TemplateFieldСheckBox");
			// 
			// _CopyButton
			// 
			resources.ApplyResources(this._CopyButton, "_CopyButton");
			this._CopyButton.Name = "_CopyButton";
			this._CopyButton.UseVisualStyleBackColor = true;
			this._ApplyErrorAndToolTipResources(resources, this._CopyButton, "_CopyButton");
			// 
			// _TagTypeTextBox
			// 
			resources.ApplyResources(this._TagTypeTextBox, "_TagTypeTextBox");
			this._TagTypeTextBox.Name = "_TagTypeTextBox";
			this._TagTypeTextBox.ReadOnly = true;
			this._ApplyErrorAndToolTipResources(resources, this._TagTypeTextBox, "_TagTypeTextBox");
			// 
			// _TagIDTextBox
			// 
			resources.ApplyResources(this._TagIDTextBox, "_TagIDTextBox");
			this._TagIDTextBox.Name = "_TagIDTextBox";
			this._ApplyErrorAndToolTipResources(resources, this._TagIDTextBox, "_TagIDTextBox");
			// 
			// _TagLabel
			// 
			resources.ApplyResources(this._TagLabel, "_TagLabel");
			this._TagLabel.Name = "_TagLabel";
			this._ApplyErrorAndToolTipResources(resources, this._TagLabel, "_TagLabel");
			// 
			// _UniqueNameTextBox
			// 
			resources.ApplyResources(this._UniqueNameTextBox, "_UniqueNameTextBox");
			this._UniqueNameTextBox.Name = "_UniqueNameTextBox";
			this._ApplyErrorAndToolTipResources(resources, this._UniqueNameTextBox, "_UniqueNameTextBox");
			// 
			// _UniqueNameLabel
			// 
			resources.ApplyResources(this._UniqueNameLabel, "_UniqueNameLabel");
			this._UniqueNameLabel.Name = "_UniqueNameLabel";
			this._ApplyErrorAndToolTipResources(resources, this._UniqueNameLabel, "_UniqueNameLabel");
			// 
			// _FieldTypeComboBox
			// 
			resources.ApplyResources(this._FieldTypeComboBox, "_FieldTypeComboBox");
			this._FieldTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._FieldTypeComboBox.FormattingEnabled = true;
			this._FieldTypeComboBox.Items.AddRange(new object[] {
				resources.GetString("_FieldTypeComboBox.Items"),
				resources.GetString("_FieldTypeComboBox.Items1"),
				resources.GetString("_FieldTypeComboBox.Items2"),
				resources.GetString("_FieldTypeComboBox.Items3"),
				resources.GetString("_FieldTypeComboBox.Items4")});
			this._FieldTypeComboBox.Name = "_FieldTypeComboBox";
			this._ApplyErrorAndToolTipResources(resources, this._FieldTypeComboBox, "_FieldTypeComboBox");
			// 
			// _NameTextBox
			// 
			resources.ApplyResources(this._NameTextBox, "_NameTextBox");
			this._NameTextBox.Name = "_NameTextBox";
			this._ApplyErrorAndToolTipResources(resources, this._NameTextBox, "_NameTextBox");
			// 
			// _FieldTypeLabel
			// 
			resources.ApplyResources(this._FieldTypeLabel, "_FieldTypeLabel");
			this._FieldTypeLabel.Name = "_FieldTypeLabel";
			this._ApplyErrorAndToolTipResources(resources, this._FieldTypeLabel, "_FieldTypeLabel");
			// 
			// _DescriptionTextBox
			// 
			resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
			this._DescriptionTextBox.Name = "_DescriptionTextBox";
			this._ApplyErrorAndToolTipResources(resources, this._DescriptionTextBox, "_DescriptionTextBox");
			// 
			// _DescriptionLabel
			// 
			resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
			this._DescriptionLabel.Name = "_DescriptionLabel";
			this._ApplyErrorAndToolTipResources(resources, this._DescriptionLabel, "_DescriptionLabel");
			// 
			// _NameLabel
			// 
			resources.ApplyResources(this._NameLabel, "_NameLabel");
			this._NameLabel.Name = "_NameLabel";
			this._ApplyErrorAndToolTipResources(resources, this._NameLabel, "_NameLabel");
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// DocumentTypeFieldForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._FieldTypeComboBox);
			this.Controls.Add(this._NameTextBox);
			this.Controls.Add(this._SplitContainer);
			this.Controls.Add(this._FieldTypeLabel);
			this.Controls.Add(this._DescriptionTextBox);
			this.Controls.Add(this._NameLabel);
			this.Controls.Add(this._DescriptionLabel);
			this.Name = "DocumentTypeFieldForm";
			this._ApplyErrorAndToolTipResources(resources, this, "$this");
			this._SplitContainer.Panel1.ResumeLayout(false);
			this._SplitContainer.Panel2.ResumeLayout(false);
			this._SplitContainer.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
			this._SplitContainer.ResumeLayout(false);
			this._AdditionalSettingsGroupBox.ResumeLayout(false);
			this._AdditionalSettingsGroupBox.PerformLayout();
			this._CategoryEditPanel.ResumeLayout(false);
			this._CategoryEditPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
