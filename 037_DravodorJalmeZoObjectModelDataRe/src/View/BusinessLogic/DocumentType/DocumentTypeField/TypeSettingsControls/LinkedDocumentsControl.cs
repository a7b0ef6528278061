/*
 * Edits the settings of a document-type field that refers either to a folder (the linked formats)
 * or to a document type, through an object-reference editor whose value is picked in a library
 * selection form. Initialize reads the Dictionary and ContainedCategory values from the object
 * holder as a baseline, which _RefreshControl shows and LinkedDocumentsDirty compares against.
 * FillObjectHolder writes the choice back into Dictionary, ContainedCategory and ViewCategory. The
 * Format setter stores a raw format and drives the in-tab checkbox, while the getter derives the
 * effective format from that checkbox, so the mode follows both. The link editor button appears
 * only for in-tab fields and opens a dialog whose OK sets FieldLinksDirty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using VirtualContainers = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;
using DocumentSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes;
using FolderSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.Links;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using DS;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
	public partial class LinkedDocumentsControl : SimpleSettingsControl
	{
		public LinkedDocumentsControl()
		{
			// _ContolSize is captured right after layout, so ContolSize reports the size set by
			// InitializeComponent even if the control is later resized.
			this.InitializeComponent();

			_ContolSize = Size;
			_LinkEditorButton.Text = Resources.EditLinksButtonCaption;
			_InTabCheckBox.Text = Resources.ShowInTab;

			_ObjectReferenceValueEditorControl.OnSelectButtonClick += _ObjectReferenceValueEditorControl_OnSelectButtonClick;
			_ObjectReferenceValueEditorControl.OnValueChanged += _ObjectReferenceValueEditorControl_OnValueChanged;
			_InTabCheckBox.CheckedChanged += _InTabCheckBox_CheckedChanged;
		}

		void _ObjectReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e)
		{
			// Validation runs first so the error icon is up to date before listeners react to the
			// change.
			_ValidateLinkedDocumentValue();
			_FireValueChanged();
		}

		void _ObjectReferenceValueEditorControl_OnSelectButtonClick(object sender, CancelEventArgs e)
		{
			// Cancel is set before the early return, so the event reports cancelled even when no
			// session is available and no form opens; the value is assigned here instead.
			e.Cancel = true;
			if (    _ObjectReferenceValueEditorControl.Attribute == null
				 || _ObjectReferenceValueEditorControl.Attribute.Session == null)
				return;

			var session = _ObjectReferenceValueEditorControl.Attribute.Session;
			// Linked formats pick a folder among link categories, the document-type mode picks
			// among document categories; the current library and the current value are preselected
			// when present.
			var selectionFormType = IsLinkedDocuments ? LibraryContainsType.LinkCategoriesOnly
													  : LibraryContainsType.DocumentCategoriesOnly;
			using (var helper = new LibraryContainsSelectionFormHelper(session, selectionFormType))
			{
				if (!LibraryOID.IsEmptyOrUnspecified())
					helper.SelectedLibraryOID = LibraryOID;

				var preselectedCategoryOID = _ObjectReferenceValueEditorControl.Value as DS.OID?;
				if (preselectedCategoryOID != null)
					helper.SelectedOIDs = new[] {preselectedCategoryOID.Value};

				var result = helper.ShowForm();
				// Only a single selection is taken; a null result or any count other than one
				// leaves the value unchanged.
				if (result != null && result.Length == 1)
				{
					_ObjectReferenceValueEditorControl.Value = result[0];
				}
			}
		}

		private void _InTabCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_RefreshLinkEditorButtonState();
			_FireValueChanged();
		}

		private void _RefreshLinkEditorButtonState()
		{
			// The button needs a checked in-tab box and a field type other than Subdocuments;
			// FillObjectHolder reads this visibility to decide whether link data is kept.
			_LinkEditorButton.Visible = Type != FieldType.Subdocuments
										 && _InTabCheckBox.Checked;
		}

		public override bool Dirty
		{
			// Besides the base state, this covers the picked reference and any OK from the links
			// editor dialog.
			get { return base.Dirty || LinkedDocumentsDirty || FieldLinksDirty; }
		}

		private bool LinkedDocumentsDirty
		{
			get
			{
				// Linked modes compare against the initial Dictionary, the document-type mode
				// against the initial ContainedCategory. With no OID picked the field counts as
				// changed when a baseline existed; in the document-type mode a new object also
				// counts, so an empty choice on a new field is still dirty.
				if (IsLinkedDocuments)
				{
					if (_ObjectReferenceValueEditorControl.Value is DS.OID)
						return !_InitializeDictionaryOID.IsEquals((DS.OID)_ObjectReferenceValueEditorControl.Value);
					return !_InitializeDictionaryOID.IsEmptyOrUnspecified();
				}

				if (_ObjectReferenceValueEditorControl.Value is DS.OID)
					return !_InitializeContainedCategoryOID.IsEquals((DS.OID)_ObjectReferenceValueEditorControl.Value);

				return !_InitializeContainedCategoryOID.IsEmptyOrUnspecified() || _IsNew;
			}
		}

		public override Size ContolSize
		{
			get { return _ContolSize; }
		}

		public override void Initialize(IObjectHolder objectHolder)
		{
			var dictionaryAttribute = objectHolder.Category[Categories.Schema.PropertyTags.Dictionary];
			_ObjectReferenceValueEditorControl.Attribute = dictionaryAttribute;
			_ObjectReferenceValueEditorControl.SelectButtonOnly = true;
			_ObjectReferenceValueEditorControl.DisplayAttributeTag = Schema.PropertyTags.DisplayName;

			// Missing values become Unspecified so the baseline checks in LinkedDocumentsDirty and
			// _RefreshControl treat them as empty.
			if (objectHolder[Categories.Schema.PropertyTags.Dictionary].Exists)
				_InitializeDictionaryOID = objectHolder[Categories.Schema.PropertyTags.Dictionary].OID;
			else
				_InitializeDictionaryOID = OIDConverter.Unspecified;

			if (objectHolder[Categories.Schema.PropertyTags.ContainedCategory].Exists)
				_InitializeContainedCategoryOID = objectHolder[Categories.Schema.PropertyTags.ContainedCategory].OID;
			else
				_InitializeContainedCategoryOID = OIDConverter.Unspecified;

			// _RefreshControl needs both baseline OIDs, so it runs after they are read;
			// FieldLinksDirty is reset because a newly loaded holder has no pending link edits.
			_RefreshControl();
			_IsNew = objectHolder.IsNew;
			_ObjectHolder = objectHolder;
			FieldLinksDirty = false;
			_RefreshLinkEditorButtonState();

			base.Initialize(objectHolder);
		}

		public override void FillObjectHolder(IObjectHolder objectHolder)
		{
			if (IsLinkedDocuments)
			{
				// Only a changed folder is written. Without a picked OID, Dictionary is left as it
				// was and both categories fall back to CategoryObjectOID.
				if (LinkedDocumentsDirty)
				{
					DS.OID newContainedCategoryOID = Categories.Schema.Categories.CategoryObjectOID;
					if (_ObjectReferenceValueEditorControl.Value is DS.OID)
					{
						var linksCategoryOID = (DS.OID) _ObjectReferenceValueEditorControl.Value;
						objectHolder[Categories.Schema.PropertyTags.Dictionary].OID = linksCategoryOID;

						// The contained category comes from the folder's Documents attribute. If
						// the picked object returns FilterContainer as its first property, the
						// document category is used only when the folder's category is or inherits
						// from it; otherwise any specified folder category is used as is.
						var folderContainedCategory = _GetFolderContainedCategory(objectHolder.Session, linksCategoryOID);

						var filterContainerProperty = objectHolder.Session.ObjectDataManager.GetProperties(linksCategoryOID,
																						new[] { VirtualContainers.Schema.PropertyTags.FilterContainer });
						if (filterContainerProperty != null && filterContainerProperty[0].PropertyTag.IsEquals(VirtualContainers.Schema.PropertyTags.FilterContainer))
						{
							if (objectHolder.Session.CategoriesManager.IsOrInheritedFrom(folderContainedCategory, DocumentSchema.Category.OID))
								newContainedCategoryOID = DocumentSchema.Category.OID;
						}
						else if (!folderContainedCategory.IsEmptyOrUnspecified())
							newContainedCategoryOID = folderContainedCategory;
					}
					// In this branch ContainedCategory and ViewCategory always receive the same
					// value.
					objectHolder[Categories.Schema.PropertyTags.ContainedCategory].OID = newContainedCategoryOID;
					objectHolder[Categories.Schema.PropertyTags.ViewCategory].OID = newContainedCategoryOID;
				}
			}
			else
			{
				// The document-type mode stores the picked type, or CategoryObjectOID when none is
				// picked, and removes any Dictionary value left from a linked format.
				if (_ObjectReferenceValueEditorControl.Value is DS.OID)
				{
					objectHolder[Categories.Schema.PropertyTags.ContainedCategory].OID = (DS.OID)_ObjectReferenceValueEditorControl.Value;
					objectHolder[Categories.Schema.PropertyTags.ViewCategory].OID = (DS.OID)_ObjectReferenceValueEditorControl.Value;
				}
				else
				{
					objectHolder[Categories.Schema.PropertyTags.ContainedCategory].OID = Categories.Schema.Categories.CategoryObjectOID;
					objectHolder[Categories.Schema.PropertyTags.ViewCategory].OID = Categories.Schema.Categories.CategoryObjectOID;
				}
				objectHolder[Categories.Schema.PropertyTags.Dictionary].DeleteValue();
			}
			// Without a visible link editor button the field keeps no link data, so both link
			// values are removed.
			if (!_LinkEditorButton.Visible)
			{
				objectHolder[LinksExist.Tag].DeleteValue();
				objectHolder[LinksData.Tag].DeleteValue();
			}

			base.FillObjectHolder(objectHolder);
		}

		private DS.OID _GetFolderContainedCategory(IJalmeZoSession jalmeZoSession, DS.OID folderOID)
		{
			// The opened folder is disposed once its Documents attribute is read; a category
			// without that attribute yields Unspecified.
			using (var folder = jalmeZoSession.OpenObject(folderOID))
			{
				var documentsAttribute = folder.Category[FolderSchema.Attributes.Documents.Tag];
				if (documentsAttribute == null)
					return OIDConverter.Unspecified;
				return documentsAttribute.AttributeDescription.ContainedCategoryOID;
			}
		}

		public override int Format
		{
			get
			{
				// Dictionary and Subdocuments pass through; every other stored format is resolved
				// from the checkbox. Example: storing LinkedDocumentNotInTab leaves the box
				// visible and unchecked, so the getter returns LinkedDocumentNotInTab; ticking the
				// box then makes it return LinkedDocument.
				if (_Format == DocumentTypeFieldAttributesFormatList.Dictionary)
					return _Format;

				if (_Format == DocumentTypeFieldAttributesFormatList.Subdocuments)
					return _Format;

				if (InTabCheckBoxVisible && !_InTabCheckBox.Checked)
					return DocumentTypeFieldAttributesFormatList.LinkedDocumentNotInTab;

				if (InTabCheckBoxVisible)
					return DocumentTypeFieldAttributesFormatList.LinkedDocument;

				return DocumentTypeFieldAttributesFormatList.LinkedDocumentFolder;
			}
			set
			{
				_Format = value;
				// Checked is assigned first, which can raise CheckedChanged; visibility must be
				// refreshed before _RefreshControl because that method reads Format, whose getter
				// depends on InTabCheckBoxVisible.
				_InTabCheckBox.Checked = _Format == DocumentTypeFieldAttributesFormatList.LinkedDocument;
				_RefreshInTabCheckBox();
				_RefreshControl();
			}
		}

		private void _RefreshInTabCheckBox()
		{
			// The box is shown for every format except LinkedDocumentFolder, Dictionary and
			// Subdocuments.
			InTabCheckBoxVisible = _Format != DocumentTypeFieldAttributesFormatList.LinkedDocumentFolder 
								 && _Format != DocumentTypeFieldAttributesFormatList.Dictionary
								 && _Format != DocumentTypeFieldAttributesFormatList.Subdocuments;
		}

		private bool InTabCheckBoxVisible
		{
			// Kept in its own field because the checkbox's Visible getter also reads false while
			// any parent is hidden, which would change Format while the control is off screen.
			get { return _InTabCheckBoxVisible; }
			set
			{
				_InTabCheckBoxVisible = value;
				_InTabCheckBox.Visible = value;
			}
		}

		private bool IsLinkedDocuments
		{
			get
			{
				// Since Format resolves every stored value other than Dictionary and Subdocuments
				// to one of these three, this is false only for those two formats.
				bool isLinkedDocument = Format == DocumentTypeFieldAttributesFormatList.LinkedDocument;
				bool isLinkedDocumentFolder = Format == DocumentTypeFieldAttributesFormatList.LinkedDocumentFolder;
				bool isLinkedDocumentNotInTab = Format == DocumentTypeFieldAttributesFormatList.LinkedDocumentNotInTab;

				return isLinkedDocument | isLinkedDocumentFolder | isLinkedDocumentNotInTab;
			}
		}


		private void _RefreshControl()
		{
			// Switches label and button image between folder and document-type modes and resets
			// the shown value to that mode's baseline, or null when the baseline is empty.
			if (IsLinkedDocuments)
			{
				_InformationLabel.Text = Resources.Folder;
				_ObjectReferenceValueEditorControl.ButtonImageEdit = Resources.folder_16;
				if (!_InitializeDictionaryOID.IsEmptyOrUnspecified())
					_ObjectReferenceValueEditorControl.Value = _InitializeDictionaryOID;
				else
					_ObjectReferenceValueEditorControl.Value = null;
			}
			else
			{
				_InformationLabel.Text = Resources.DocumentType;
				_ObjectReferenceValueEditorControl.ButtonImageEdit = Resources.doc_type;
				if (!_InitializeContainedCategoryOID.IsEmptyOrUnspecified())
					_ObjectReferenceValueEditorControl.Value = _InitializeContainedCategoryOID;
				else
					_ObjectReferenceValueEditorControl.Value = null;
			}
		}

		public override Control Control
		{
			get { return this; }
		}

		public override short TagType
		{
			get
			{
				// One tag type for folder and subdocument formats, another for all other formats.
				return Format == DocumentTypeFieldAttributesFormatList.LinkedDocumentFolder
					|| Format == DocumentTypeFieldAttributesFormatList.Subdocuments
					? (short)3840
					: (short)7936;
			}
		}

		public override bool CanSave
		{
			// The && short-circuits, so the value check and its error icon update run only when
			// the base allows saving.
			get { return base.CanSave && _ValidateLinkedDocumentValue(); }
		}

		private bool _ValidateLinkedDocumentValue()
		{
			// Linked formats may be saved without a folder; only the document-type mode requires a
			// picked value.
			if (IsLinkedDocuments)
				return true;
			
			if (_ObjectReferenceValueEditorControl.Value == null)
			{
				_ErrorProvider.SetError(_ObjectReferenceValueEditorControl, Resources.NeedSelectDocumentType);
				// Negative padding draws the error icon inside the editor's bounds instead of
				// beside it.
				_ErrorProvider.SetIconPadding(_ObjectReferenceValueEditorControl, -44);
				return false;
			}
			// An empty error string clears the icon.
			_ErrorProvider.SetError(_ObjectReferenceValueEditorControl, string.Empty);

			return true;
		}


		public DS.OID LibraryOID
		{
			// Passes through to the editor; the select handler preselects this library when it is
			// specified.
			get { return _ObjectReferenceValueEditorControl.DictionaryOID; }
			set { _ObjectReferenceValueEditorControl.DictionaryOID = value; }
		}

		private void _LinkEditorButton_Click(object sender, EventArgs e)
		{
			// Links cannot be edited while the parent object is unsaved, so a warning is shown and
			// the dialog is not opened.
			if (_ObjectHolder != null && _ObjectHolder.Parent != null && _ObjectHolder.Parent.IsNew)
			{
				MessageBox.Show(Links.Resource.ErrorSaveParentObject, ApplicationServer.ProductName.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			using (LinksEditorForm linksEditorForm = new LinksEditorForm())
			{
				linksEditorForm.Initialize(_ObjectHolder);
				if (linksEditorForm.ShowDialog(this) == DialogResult.OK)
				{
					// OK marks the links as changed, which Dirty reports until the next
					// Initialize.
					FieldLinksDirty = true;
					_FireValueChanged();
				}
			}
		}

		/// <summary>
		/// Set by an OK in the links editor dialog and cleared by Initialize.
		/// </summary>
		public bool FieldLinksDirty;
		private readonly Size _ContolSize;

		/// <summary>
		/// Values read at Initialize; they are the baseline for dirty checks and for the value
		/// shown when the mode changes.
		/// </summary>
		private DS.OID _InitializeDictionaryOID;
		private DS.OID _InitializeContainedCategoryOID;

		private bool _IsNew;
		private IObjectHolder _ObjectHolder;
		/// <summary>
		/// Raw format as last assigned; the Format getter derives the effective value from it and
		/// the checkbox.
		/// </summary>
		private int _Format;
		private bool _InTabCheckBoxVisible;
	}
}
