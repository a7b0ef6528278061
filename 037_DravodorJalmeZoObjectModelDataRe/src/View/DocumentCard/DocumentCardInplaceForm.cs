/*
 * Shows one document as a card inside an object container window. It loads the category attributes
 * into a grid of label and editor rows, tracks edits and the lock state, and offers actions such
 * as lock, delete, copy link and copy document. The form registers itself as the grid's data site,
 * so cell queries, cell creation and value-change callbacks pass through it before reaching the
 * grid's default site. ActivateRoutine does the loading and then fills _InitialValues, whose
 * snapshot supplies the old values when changes are reported through ProcessValueChanged. The lock
 * state sets the grid's read-only flag through UpdateActionsButtons, and the IFormDesignSupport
 * methods apply the stored field order and visibility.
 */
#region Using Directives

using System; 
using System.Collections.Generic; 
using System.ComponentModel; 
using System.Data; 
using System.Drawing; 
using System.Text; 
using System.Windows.Forms;
using Dravodor.FUIS; 
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.FUIS.ControlsGrid; 
using Dravodor.FUIS.ControlsGrid.Interface;
using Dravodor.JalmeZo.ObjectModel.Data; 
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentCard; 
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings; 
using Dravodor.JalmeZo.ObjectModel.Data.Views; 
using Dravodor.JalmeZo.ObjectModel.DataRepresentation; 
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands; 
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms; 
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.Controls;
using Dravodor.JalmeZo.Preview;
using DS;
using OID = DS.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;


#endregion


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
	#region DocumentCardInplaceForm

	/// <summary>
	///     Represents document card UI component within specified container.
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class DocumentCardInplaceForm : BasePropertiesControl, IDocumentCardInplaceForm,
		IDocumentCardDataSite, IFormDesignSupport, IFormInitialProperties, IObjectContainerInplaceFormExternalActions
	{
		#region Names

		/// <summary>
		///     Unique name of the form.
		/// </summary>
		public static string UniqueName = FormNames.DocumentCardInplaceForm;

		/// <summary>
		/// ActionPerform matches on these strings, and DocumentCardInplaceFormActions registers the
		/// actions under the same constants. Changing one side without the other breaks the
		/// dispatch.
		/// </summary>
		public static string ActionDeleteDocumentName = "_ActionDeleteDocument";
		public static string ActionCopyLinkName = "_ActionCopyLink";
		public static string ActionShowAllParentsName = "_ActionShowAllParents";
		public static string ActionCreateCopyDocumentName = "_ActionCreateCopyDocument";
		public static string ActionPropertiesName = "_ActionProperties";

		#endregion

		/// <summary>
		/// Display name to put into an empty display-name field on activation. It is set through
		/// InitialName and cleared on Shutdown.
		/// </summary>
		private string _InitName;

		public DocumentCardInplaceForm()
		{
			InitializeComponent();

			// Once the form is the data site, every cell value query and value change goes through
			// the overrides below. The drag handlers send dropped files to the attachments view.
			_DocumentCardGridControl.DocumentCardDataSite = this;
            _DocumentCardGridControl.ControlsGrid.OnFieldsSettingsDirty += ControlsGrid_OnFieldsSettingsDirty;

            _DocumentCardGridControl.ControlsGrid.AllowDrop = true;
            _DocumentCardGridControl.ControlsGrid.DragEnter += ControlsGrid_DragEnter;
            _DocumentCardGridControl.ControlsGrid.DragDrop += ControlsGrid_DragDrop;
		}

		#region Events

		private void ControlsGrid_DragDrop(object sender, DragEventArgs e)
		{
			// A drop is forwarded only when DragEnter set the Copy effect, which it does only for
			// file data.
			if (e.Effect != DragDropEffects.Copy)
			{
				return;
			}

			// The drop is used only when exactly one attachments view is found in the container.
			// If there is none, or more than one, the drop is ignored.
			IInplaceFormView[] availableFormView = InplaceFormCollectionContainer.FindFormView(
                AttachmentsInplaceForm.UniqName);
			if (availableFormView != null && availableFormView.Length == 1)
			{
				// A view that was never shown is activated quietly before its attachment list is
				// used.
				if (!availableFormView[0].WasActivated)
				{
					QuietActivation(availableFormView[0]);
				}

			    IAttachmentInplaceForm attachmentInplaceForm = availableFormView[0].InplaceForm as IAttachmentInplaceForm;
                if (attachmentInplaceForm != null)
                {
                    attachmentInplaceForm.AttachmentContainerView.Attachments.Add(e.Data);
                }
			}
		}

		private void ControlsGrid_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops or file group descriptor data are accepted. Anything else gets the
			// no-drop effect, and DragDrop then ignores it.
			if (!e.Data.GetDataPresent(DataFormats.FileDrop) &&
				!e.Data.GetDataPresent("FileGroupDescriptor"))
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Reordering or hiding rows in the grid is passed on to the listeners of
		/// OnDesignDirtyChanged.
		/// </summary>
		private void ControlsGrid_OnFieldsSettingsDirty(object sender, EventArgs e)
		{
			_FireOnDesignDirtyChanged();
		}

		#endregion

		#region BasePropertiesControl implementations

		protected override bool IsReportingAvalible
		{
			get { return true; }
		}

		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}

		public override Icon FormIcon
		{
			get
			{
				return Resources.icon_document;
			}
			set
			{
				base.FormIcon = value;
			}
		}
		#endregion

		#region Control logic

		/// <summary>
		/// Snapshot of each field's value, keyed by property tag with the tag comparer. It is
		/// rebuilt after activation, after each reload and after each save, and AfterValueChanged
		/// reads old values from it.
		/// </summary>
		private readonly Dictionary<DS.TPropertyTag, object> _InitialValues = 
			new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
		private AdditionalInformationControlHelper _WarningControlHelper;

		/// <summary>
		/// Created on first use. The application font is applied to its warning control once, at
		/// creation.
		/// </summary>
		public AdditionalInformationControlHelper WarningControlHelper
		{
			get
			{
				if (_WarningControlHelper == null)
				{
					_WarningControlHelper = new AdditionalInformationControlHelper(this);
					FontApplier.ApplyFont(_WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));
				}

				return _WarningControlHelper;
			}
		}

		/// <summary>
		/// True while values are being loaded into the grid, so AfterValueChanged does not report
		/// those writes as user changes.
		/// </summary>
		private bool _LoadObject;

		#region Activation

		/// <summary>
		/// Shows the locked warning only when another user holds the lock. In every other case the
		/// finally block hides any earlier warning: a new document, a lock held by the current
		/// acting user, or an unlocked object. It also hides the warning when the check throws,
		/// before the exception propagates.
		/// </summary>
		private void _ShowLockWarning()
		{
			bool allayOk = true;

			try
			{
				if (IsNew)
				{
					return;
				}

			    DS.OID userOID;
			    // TryGetLockObjectInfo reports whether the object is locked and, if so, by which
			    // user.
			    bool locked = ObjectHolder.Session.ObjectDataManager.TryGetLockObjectInfo(ObjectHolder.Id, out userOID);
			    if (locked)
			    {
			        if (userOID.IsEquals(ObjectHolder.Session.ActAsUserOID))
			        {
			            return;
			        }
			        string displayName = ObjectHolder.Session.GetObjectsDisplayNames(new[] {userOID})[0];
			        var warning = string.Format(Resources.DocumentIsLocked, displayName);
			        WarningControlHelper.Show(warning, AdditionalInformationImageType.Warning);
			        allayOk = false;
			    }
			}
			finally
			{
				if (allayOk)
				{
					WarningControlHelper.Hide();
				}
			}
		}

		/// <summary>
		/// Auto-lock runs before the lock warning is worked out. After that the rows are loaded
		/// with layout suspended, then initial values are captured, then editors are wired up. The
		/// display name is generated only after the snapshot, so the snapshot holds the value as
		/// loaded.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			if (ObjectHolder.Session.UserSettingsManager.Settings.AutomaticLockObjects)
			{
				_AutoLock();
			}

			_ShowLockWarning();

			_DocumentCardGridControl.ControlsGrid.SuspendLayoutEx();
			try
			{
				IAttributeDescriptionHolder[] attributes = 
					ObjectHolder.Category.Attributes;
				List<IAttributeDescriptionHolder> showAttributes =
						new List<IAttributeDescriptionHolder>();

				// A non-empty ShowFields takes priority over the hide list. In both branches the
				// attributes keep the category's order, not the order given in ShowFields.
				if (ShowFields != null && ShowFields.Length > 0)
				{
					for (int i = 0; i < attributes.Length; i++)
					{
						for (int j = 0; j < ShowFields.Length; j++)
						{
							if (attributes[i].Tag.IsEquals(ShowFields[j]))
							{
								showAttributes.Add(attributes[i]);
								break;
							}
						}
					}
				}
				else
				{
					// Only the keys of _HideFields are used. Any tag found there is left off the
					// card.
					if (_HideFields != null && _HideFields.Count > 0)
					{
						for (int i = 0; i < attributes.Length; i++)
						{
							object fieldValue;
							if (!_HideFields.TryGetValue(attributes[i].Tag, out fieldValue))
							{
								showAttributes.Add(attributes[i]);
							}
						}
					}
					else
					{
						showAttributes.AddRange(attributes);
					}
				}

				// Set before the rows are created and cleared after the settings are applied, so
				// value callbacks raised during loading are not treated as edits.
				_LoadObject = true;
				IFieldSettingsCollection fieldSettings =
					InplaceFormCollectionContainer.FormDesignSettings.FieldSettings;
		    	_DocumentCardGridControl.LoadObject(ObjectHolder, showAttributes.ToArray(), fieldSettings);					

				// If neither a personal nor a public layout is stored, FormDesignReset builds a
				// default order: required fields first, each group sorted by display name.
				// Otherwise the stored layout is applied.
				if (!InplaceFormCollectionContainer.FormDesignSettings.IsPersonalSettingsExist &&
					!InplaceFormCollectionContainer.FormDesignSettings.IsPublicSettingsExist)
				{
					FormDesignReset(fieldSettings);
				}
				else
				{
					_ApplyFieldSettings(fieldSettings);
				}

				_LoadObject = false;
			}
			finally
			{
				_DocumentCardGridControl.ControlsGrid.ResumeLayoutEx();
			}

			// Taken after loading, so the old values used later are the ones just loaded.
			_ReloadInitialValues();

			// Keeps the required empty field with the lowest display index, and that field gets
			// focus after the loop.
			IDocumentCardField firstRequiredEmptyField = null;
			foreach (IDocumentCardGridField documentCardField in _DocumentCardGridControl.Fields)
			{
				IDocumentCardGridField documentCardGridField = documentCardField as IDocumentCardGridField;
				if (documentCardGridField != null)
				{
					//  #10857 добавлять пробел в конец строки в текстовых полях, чтобы проверке "ОБЯЗАТЕЛЬНО" не проходили строки, содержащие только пробелы
					if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellTextBoxMultiLine ||
						documentCardGridField.ControlsGridRow.Edit is ControlsGridCellTextBox)
					{
						TextBox textBox = ((IControlsGridCell)documentCardGridField.ControlsGridRow.Edit).Control as TextBox;
						if (textBox != null)
						{
							TypicalTextResolver.AppendTextBox(textBox, ApplicationServer.Converters.OID.Unspecified);
						}
					}
					// Reference editors need the form manager. Sub-document editors also get this
					// document as their parent object.
					if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellObjectPropertyValueEdit)
					{
						ObjectReferenceValueEditorControl referenceControl =
							((IControlsGridCell)documentCardGridField.ControlsGridRow.Edit).Control as ObjectReferenceValueEditorControl;
						if (referenceControl != null)
						{
							referenceControl.FormManager = FormManager;
						}
					}

					if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellObjectPropertySubDocument)
					{
						SubDocumentValueEditorControl referenceControl =
							((IControlsGridCell)documentCardGridField.ControlsGridRow.Edit).Control as SubDocumentValueEditorControl;
						if (referenceControl != null)
						{
							referenceControl.FormManager = FormManager;
							referenceControl.ParentObjectHolder = ObjectHolder;
						}
					}

					if (documentCardField.ValueRequired && documentCardField.Empty)
					{
						firstRequiredEmptyField = _GetFieldByHightIndex(firstRequiredEmptyField, documentCardField);
					}
				}
			}  

			if (firstRequiredEmptyField != null)
			{
				_DocumentCardGridControl.ActivateField(firstRequiredEmptyField);
			}

			// Generation runs before _SetReadOnlyDisplayName, because for base documents that
			// method makes the field read-only.
			_GenerateDisplayName();
			_SetReadOnlyDisplayName();
		}

		/// <summary>
		/// Generate display name from types of the current document with session owner and date
		/// </summary>
		protected virtual void _GenerateDisplayName()
		{
			// Nothing happens when the card has no display-name field or the field already has a
			// value. An InitialName is applied first. For base documents it is then replaced by a
			// generated name of the form "<category> (<acting user's display name>) <local time of
			// the server's UTC time>".
			IDocumentCardGridField field = Fields[PropertyTags.DisplayName];
			if (field == null || !field.Empty)
			{
				return;
			}
			if (!string.IsNullOrWhiteSpace(_InitName))
			{
				field.Value = _InitName;
			}
			if (!IsBaseDocumentDisplayName)
			{
				return;
			}
			// The acting user's object is opened only to read its display name and is disposed
			// afterwards.
			using (IObjectHolder sessionOwner = ObjectHolder.Session.OpenObject(ObjectHolder.Session.ActAsUserOID))
			{
				string dispayName = string.Format("{0} ({1}) {2}",
					ObjectHolder.Category.DisplayName,
					sessionOwner.DisplayName,
					ObjectHolder.Session.UTCTime.ToLocalTime());
				field.Value = dispayName;
			}
		}

		/// <summary>
		/// Set dependencies of display name and set readonly to this filed
		/// </summary>
		protected virtual void _SetReadOnlyDisplayName()
		{
			// Only base documents get a read-only display-name field, which matches the names that
			// _GenerateDisplayName generates.
			if (!IsBaseDocumentDisplayName)
			{
				return;
			}
			IDocumentCardGridField field = Fields[PropertyTags.DisplayName];
			if (field == null)
			{
				return;
			}
			field.ReadOnly = true;
		}

		/// <summary>
		/// Check that this form is BASE DOCUMENT type name of form
		/// </summary>
		public virtual bool IsBaseDocumentDisplayName
		{
			// All three conditions must hold. The category is, or inherits from, the
			// business-logic document category. It has an attribute named "Display name". That
			// attribute is the standard object display-name attribute.
			get
			{
				// Checked is BASE DOCUMENT type
				if (!ObjectHolder.Category.IsOrInheritedFrom("JalmeZo.Business logic.Document"))
				{
					return false;
				}
				IAttributeDescriptionHolder ad = ObjectHolder.Category["Display name"];
				if (ad == null)
				{
					return false;
				}
				return ad.AttributeDescription.AttributeOID.IsEquals(ApplicationServer.ObjectDataManagment.Schema.Attributes.ObjectDisplayName);
			}
		}

		/// <summary>
		/// Returns whichever field has the smaller DisplayIndex. A null first argument yields the
		/// second, and on equal indexes the first is kept. Example: indexes 7 and 3 give the field
		/// at 3.
		/// </summary>
		private IDocumentCardField _GetFieldByHightIndex(IDocumentCardField field1, IDocumentCardField field2)
		{
			IDocumentCardField firstRequiredEmptyFieldT = field1;
			if (firstRequiredEmptyFieldT != null)
			{
				if (firstRequiredEmptyFieldT.DisplayIndex > field2.DisplayIndex)
				{
					firstRequiredEmptyFieldT = field2;
				}
			}
			else
			{
				firstRequiredEmptyFieldT = field2;
			}
			return firstRequiredEmptyFieldT;
		}

		/// <summary>
		/// Clears the snapshot and rebuilds it from the grid's current field values. Fields without
		/// an attribute are skipped.
		/// </summary>
		private void _ReloadInitialValues()
		{
			_InitialValues.Clear();

			foreach (IDocumentCardGridField documentCardGridField in _DocumentCardGridControl.Fields)
			{
				if (documentCardGridField.Attribute != null)
				{
					_InitialValues[documentCardGridField.Attribute.Tag] = documentCardGridField.Value;
				}
			}
		}

		/// <summary>
		/// Discards edits: it clears ModifiedProperties and reads every category attribute back
		/// into the grid. Then it retakes the snapshot and raises DirtyChanged.
		/// </summary>
		public override void Reload()
		{
			IAttributeDescriptionHolder[] attributes =
				ObjectHolder.Category.Attributes;
			_LoadObject = true;
			ModifiedProperties.Clear();
			_DocumentCardGridControl.ReloadValues(attributes);

			_ReloadInitialValues();
			_LoadObject = false;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Reads back only the given tags. Tags that are not category attributes are ignored, and
		/// nothing happens when none match.
		/// </summary>
		public void Reload(params DS.TPropertyTag[] fields)
		{
			if (fields == null || fields.Length == 0)
			{
				return;
			}

			IAttributeDescriptionHolder[] originalAttributes = ObjectHolder.Category.Attributes;
			List<IAttributeDescriptionHolder> reloadAttributes = new List<IAttributeDescriptionHolder>();
			for (int i = 0; i < originalAttributes.Length; i++)
			{
				for (int j = 0; j < fields.Length; j++)
				{
					if (originalAttributes[i].Tag.IsEquals(fields[j]))
					{
						reloadAttributes.Add(originalAttributes[i]);
						break;
					}
				}
			}

			if (reloadAttributes.Count == 0)
			{
				return;
			}

			// The holder's fetched attributes are reset to the full category list before any value
			// is queried again. Each matching field gets its value from the data site with null
			// event args. Fields without a grid row are skipped.
			_LoadObject = true;
			((IFetchedAttributes)ObjectHolder).ReSetFetchedAttributes(originalAttributes);

			for (int i = 0; i < reloadAttributes.Count; i++)
			{
				foreach (IDocumentCardGridField field in Fields)
				{
					if (field != null && field.ControlsGridRow != null && reloadAttributes[i].Tag.IsEquals(field.Attribute.Tag))
					{
						object newValue = _DocumentCardGridControl.DocumentCardDataSite.QueryCellValue(ObjectHolder, field, null);
						field.Value = newValue;
						break;
					}
				}
			}

			_ReloadInitialValues();
			_LoadObject = false;
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Applies the stored order and visibility while row repositioning is turned off, then
		/// reloads the rows once. A required field is always made visible.
		/// </summary>
		private void _ApplyFieldSettings(IFieldSettingsCollection fieldSettings)
		{
			try
			{
				_DocumentCardGridControl.ControlsGrid.AllowedRepositionRows = false;
				// Holds each field's default visibility: true when its attribute is not marked
				// hidden. It is used only for fields that have no stored setting.
				Dictionary<DS.TPropertyTag, bool> fieldsHiding = new Dictionary<DS.TPropertyTag, bool>(PropertyTag.EqualityComparer.Instance);
				foreach (IDocumentCardGridField documentCardGridField in _DocumentCardGridControl.Fields)
				{
					fieldsHiding[documentCardGridField.Attribute.Tag] = !documentCardGridField.AttributeDescription.Hidden;
				}

				if (fieldSettings != null)
				{
					// Fields with no stored setting are appended after the largest stored index.
					// Example: stored indexes up to 5 and two such fields give those fields 6 and
					// 7.
					int maxIndex = 0; 

					Dictionary<DS.TPropertyTag, IFieldSettings> savedIndexes =
						new Dictionary<DS.TPropertyTag, IFieldSettings>(
							PropertyTag.EqualityComparer.Instance);

					foreach (IFieldSettings fieldSetting in fieldSettings)
					{
						if (maxIndex < fieldSetting.DisplayIndex)
						{
							maxIndex = fieldSetting.DisplayIndex;
						}
						savedIndexes[fieldSetting.Attribute.Tag] = fieldSetting;
					}

					foreach (IDocumentCardGridField documentCardGridField in _DocumentCardGridControl.Fields)
					{
						IFieldSettings fieldSetting;

						if (!savedIndexes.TryGetValue(documentCardGridField.Attribute.Tag, out fieldSetting))
						{
							maxIndex++;

							bool hidden;
							// A field with no stored setting takes its attribute's default
							// visibility if it is optional, and is always shown if it is required.
							if (!documentCardGridField.ValueRequired && fieldsHiding.TryGetValue(documentCardGridField.Attribute.Tag, out hidden))
							{
								documentCardGridField.Visible = hidden;
							}
							else
							{
								documentCardGridField.Visible = true;
							}
							documentCardGridField.DisplayIndex = maxIndex;
						}
						else
						{
							// A stored setting cannot hide a required field.
							documentCardGridField.Visible = documentCardGridField.ValueRequired || fieldSetting.Visible;
							documentCardGridField.DisplayIndex = fieldSetting.DisplayIndex;
						}
					}
				}
            }
            finally
            {
                _DocumentCardGridControl.ControlsGrid.AllowedRepositionRows = true;
            }

            // The rows are reloaded once, after every index and visibility flag has been set.
            _DocumentCardGridControl.ControlsGrid.Rows.Reload();
		}

		/// <summary>
		/// _IsShutdownFrom is set first so that SaveForm and _RefreshLockedState do nothing during
		/// teardown. Unlock is then requested. Finally the per-open configuration is dropped:
		/// external actions, the show and hide lists, and the initial name.
		/// </summary>
		public override void Shutdown()
		{
			_IsShutdownFrom = true;
			_AutoUnlock();

			_ExternalActions = null;

			base.Shutdown();
			_ActionLockPerformPressed = false;
            _DocumentCardGridControl.Shutdown();

		    _HideFields = null;
            _ShowFields = null;
		    _InitName = null;
		}

		#endregion

		#region Actions processing

		/// <summary>
		/// True only while the Lock action runs. A lock conflict then shows a message box for an
		/// explicit user request, but not during auto-lock.
		/// </summary>
		private bool _ActionLockPerformPressed;

		private bool _IsShutdownFrom;

		/// <summary>
		/// Unique names of the fields to copy into a new document, read from the document type in
		/// UpdateActionsButtons. Null means the copy action is hidden.
		/// </summary>
		private string[] _CopyFieldsUniqueNames;

		protected override void InitializeActionsButtons()
		{
			base.InitializeActionsButtons();

			// The report print action gets merge index 3 when reporting is available, which this
			// form always reports.
			IAction reportPrintAction = _FindActionByName(ActionReportPrintName);

			if (reportPrintAction != null && IsReportingAvalible)
			{
				reportPrintAction.MergeIndex = 3;
			}

			// External actions are appended only here, so AddExternalAction must be called before
			// the buttons are initialized.
			if (_ExternalActions != null)
			{
				foreach (FUIS.Action action in _ExternalActions)
				{
					_ActionManager.AppendAction(action);
				}
			}
		}

		private IAction _FindActionByName(string name)
		{
			if (_ActionManager == null)
			{
				return null;
			}
			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Creates a new document under the same parent and container attribute as this one. It
		/// copies the configured fields from this document when any are set, then shows the new
		/// form modally. Any failure is shown in an error dialog.
		/// </summary>
		private void _ActionCreateCopyDocument_Perform()
		{
			try
			{
				IFormManager formManager = FormManager;
				IJalmeZoSession session = ObjectHolder.Session;


                IObjectHolder newDataObject;

				IWindowForm newDataObjectForm = formManager.CreateNewForm(ObjectHolder.Parent, 
                                                                          ObjectHolder.ParentContainerAttribute,
                                                                          null,
                                                                          GetParentForm, 
                                                                          false,
                                                                          out newDataObject);
				if (CopyFieldsUniqueNames != null && CopyFieldsUniqueNames.Length > 0)
				{
					new CopyDocument(session).Copy(ObjectHolder, newDataObject, CopyFieldsUniqueNames);
				}

                newDataObjectForm.ShowModal(this);
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resources.CreateCopyDocumentText);
			}
		}

		private void _ActionPropertiesName_Perform()
		{
			try
			{
				// The properties dialog takes both the OID and the numeric object id that the
				// server returns for it.
				int objectType = ObjectHolder.Session.ObjectDataManager.GetIdByOID(ObjectHolder.Id);


				using (PropertiesForm propertyForm = new PropertiesForm(ObjectHolder.Id, objectType))
				{
					propertyForm.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resources.PropertiesText);
			}
		}

		/// <summary>
		/// Owner for the new document's form: the container's parent form when the container is an
		/// IForm2, otherwise the container itself.
		/// </summary>
		private IForm GetParentForm
		{
			get
			{
				IForm parentForm = InplaceFormCollectionContainer;

				IForm2 parentForm2 = InplaceFormCollectionContainer as IForm2;
				if (parentForm2 != null)
				{
					parentForm = parentForm2.ParentForm;
				}

				return parentForm;
			}
		}

		/// <summary>
		/// Puts the document's OID, as a string, on the clipboard.
		/// </summary>
		private void _ActionCopyLink_Perform()
		{
            Clipboard.SetText(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(ObjectHolder.Id));
		}

		private void _ActionShowAllParents_Perform()
		{
		    ShowParentsAndDeleteHelper showParentsDoc = new ShowParentsAndDeleteHelper();
		    showParentsDoc.ShowAllParents(ObjectHolder.Session, ObjectHolder.Id, FormManager);
		}

        private void _ActionDeleteDocument_Perform()
        {
            ShowParentsAndDeleteHelper shpdh = new ShowParentsAndDeleteHelper();
            shpdh.DeleteDocument(ObjectHolder.Session, ObjectHolder.Id, ViewSite, ObjectSite, this);
        }

        /// <summary>
        /// Applies the container's stored field settings again. FormDesignLoad does nothing until
        /// the form is activated.
        /// </summary>
        private void _ReloadRows()
        {
            FormDesignLoad(InplaceFormCollectionContainer.FormDesignSettings.FieldSettings);
        }

		private void _ActionUnlock_Perform()
		{
			Locked = false;
		}

		/// <summary>
		/// The flag is reset in finally, so it cannot stay set if locking throws.
		/// </summary>
		private void _ActionLock_Perform()
		{
			try
			{
				_ActionLockPerformPressed = true;
				Locked = true;
			}
			finally
			{
				_ActionLockPerformPressed = false;
			}
		}

		private string[] CopyFieldsUniqueNames
		{
			get { return _CopyFieldsUniqueNames; }
		}


		/// <summary>
		/// Works out again which actions are shown and enabled, and whether the grid is read-only.
		/// For a new document, actions that need a stored object are disabled and the grid stays
		/// editable. For a stored document the grid is editable only while the object is locked.
		/// Example: a stored, unlocked document gives actionsEnabled true, so the grid becomes
		/// read-only; Lock is enabled when the form is not read-only, and Unlock is disabled.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			bool actionsEnabled;

			bool visibleCopyDocument = false;
			_CopyFieldsUniqueNames = null;
			// The document type object is opened on every call to read the list of fields to copy.
			// The copy action is offered only when that property exists.
			using (IObjectHolder documentType = ObjectHolder.Session.OpenObject(ObjectHolder.CategoryId))
			{
				IObjectPropertyHolder fieldsUniqueNames =
					documentType[JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];
				if (fieldsUniqueNames != null && fieldsUniqueNames.Exists)
				{
					visibleCopyDocument = true;
					_CopyFieldsUniqueNames = fieldsUniqueNames.StringValues;
				}
			}


			IAction actionCreateCopyDocument = _FindActionByName(ActionCreateCopyDocumentName);
			if (actionCreateCopyDocument != null)
			{
				actionCreateCopyDocument.Visible = visibleCopyDocument;
			}

            // Delete is shown and enabled only for members of the administrators group or of the
            // document removal group. For a new document it is then disabled, but it stays visible
            // to those users.
            IAction actionDeleteDocument = _FindActionByName(ActionDeleteDocumentName);
            if (actionDeleteDocument != null)
            {
                bool[] isUserInGroups = Session.IsUserInGroups(new DS.OID[]
                    {
                        ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID,
                        JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentRemoveFromSystemGroup
                    });
                bool isAllowToDeleting = isUserInGroups[0] || isUserInGroups[1];
                actionDeleteDocument.Enabled = isAllowToDeleting;
                actionDeleteDocument.Visible = isAllowToDeleting;
            }

			IAction actionLock = _FindActionByName(ActionNames.ActionLock);
			IAction actionUnlock = _FindActionByName(ActionNames.ActionUnlock);
			IAction actionCopyLink = _FindActionByName(ActionCopyLinkName);

			if (IsNew)
			{
				actionsEnabled = false;
				if (actionLock != null)
				{
					actionLock.Enabled = false;
				}
				if (actionUnlock != null)
				{
					actionUnlock.Enabled = false;
				}
                if (actionDeleteDocument != null)
                {
                    actionDeleteDocument.Enabled = false;
                }
                if (actionCopyLink != null)
                {
                    actionCopyLink.Enabled = false;
                }
				if (actionCreateCopyDocument != null)
				{
					if (actionCreateCopyDocument.Visible)
					{
						actionCreateCopyDocument.Enabled = false;
					}
				}
			}
			else
			{
				bool locked = Locked;
				actionsEnabled = !locked;
				if (actionLock != null)
				{
					actionLock.Enabled = !locked && !ReadOnly;
				}
				if (actionUnlock != null)
				{
					actionUnlock.Enabled = locked && !ReadOnly;
				}
				if (actionCreateCopyDocument != null)
				{
					if (actionCreateCopyDocument.Visible)
					{
                        actionCreateCopyDocument.Enabled = true;
					}
				}

                if (actionCopyLink != null)
                {
                    actionCopyLink.Enabled = true;
                }
			}
			_RefreshLockedState(actionsEnabled);
		}

		#endregion

		#region IDocumentCardInplaceForm Members

		public IDocumentCardView DocumentCardView
		{
			get { return _DocumentCardGridControl; }
		}

		public IDocumentCardFieldCollection Fields
		{
			get { return _DocumentCardGridControl.Fields; }
		}

		/// <summary>
		/// A new object counts as locked, so its card is editable. With no object holder the card
		/// counts as unlocked.
		/// </summary>
		public bool Locked
		{
			get
			{
				if (ObjectHolder == null)
				{
					return false;
				}
				return ObjectHolder.IsNew || ObjectHolder.Locked;
			}
			set
			{
				if (Locked == value)
				{
					return;
				}

				// Unlocking a dirty card first asks whether to save. Choosing Cancel, or a save
				// that fails, keeps the lock.
				if (Locked && !value)
				{
					if (Dirty)
					{
						if (!SaveForm())
						{
							// Сохранения не было или отменено
							return;
						}
					}
				}

				// Subscribers to BeforeLocking can veto both locking and unlocking.
				if (BeforeLocking != null)
				{
					CancelEventValueArgs e = new CancelEventValueArgs();
					BeforeLocking(this, e);
					if (e.Cancel)
					{
						return;
					}
				}

			    // New objects are never locked on the server. A lock held by someone else is
			    // caught and reported only for an explicit Lock action. After such a conflict the
			    // buttons are still refreshed and AfterLocked is still raised.
			    try
			    {
			        if (ObjectHolder != null && !ObjectHolder.IsNew)
			        {
                        _DoLockObject(value);
			        }
			    }
			    catch (ObjectLockedException exception)
			    {
                    if (_ActionLockPerformPressed)
                    {
                        var message = string.Format(Resources.DocumentIsLocked, exception.UserDisplayName);
                        MessageBox.Show(message, Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
			    }

                UpdateActionsButtons();
				if (AfterLocked != null)
				{
					AfterLocked(this, new EventArgs());
				}
			}
		}

        /// <summary>
        /// Overridable point where the lock state is written to the object holder.
        /// </summary>
        protected virtual void _DoLockObject(bool locked)
        {
            ObjectHolder.Locked = locked;
        }

		/// <summary>
		/// Returns whether the caller may go on. Cancel gives false. No discards the edits by
		/// reloading. Yes saves, and gives false unless the save reports Done.
		/// </summary>
		public bool SaveForm()
		{
			if (_IsShutdownFrom)
			{//после закрытия формы игнорируется установка флага Dirty
				return true;
			}

			DialogResult dialogResult = MessageBox.Show(string.Format(SaveChangesQuestion, CurrentDisplayName),
														MessageBoxCaption, MessageBoxButtons.YesNoCancel,
														MessageBoxIcon.Exclamation);
			if (dialogResult == DialogResult.Cancel)
			{
				return false;
			}

			if (dialogResult == DialogResult.No)
			{
				// Answering No discards the changes: the full Reload clears the modified properties
				// and re-reads every field. Called through the base type, since a plain Reload()
				// here binds to Reload(params) with no tags, which returns at once.
				((BasePropertiesControl)this).Reload();
			}

			if (dialogResult == DialogResult.Yes)
			{
				if (ObjectSite.SaveObject() != ActionStatus.Done)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Runs only for stored objects that the current user may modify. If the rights check
		/// throws, auto-lock is skipped. The lock is set through SynchronizeInvoker on this
		/// control. A lock held by another user is ignored here, and the lock warning then tells
		/// the user about it.
		/// </summary>
		protected virtual void _AutoLock()
		{
			if (IsNew)
			{
				return;
			}

		    try
		    {
			    if (!ObjectHolder.Session.ObjectDataManager.AccessControlManager.CanIModifyObjects(new DS.OID[] { ObjectHolder.Id })[0])
					return;
			}
			catch
			{
				return;
			}

			SynchronizeInvoker.Invoke(this, delegate
										{
											try
											{
												Locked = true;
											}
											catch (ObjectLockedException)
											{
											}
										});
		}

		/// <summary>
		/// Unlock is requested on every shutdown, even when this card never took the lock. Any
		/// error is ignored so teardown can go on.
		/// </summary>
		protected virtual void _AutoUnlock()
		{
			try
			{
				ObjectHolder.Session.ObjectDataManager.UnlockObject(ObjectHolder.Id);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The parameter becomes the grid's ReadOnly flag as it is. After Shutdown the grid is left
		/// untouched.
		/// </summary>
		protected virtual void _RefreshLockedState(bool isReadOnly)
		{
			if (_IsShutdownFrom)
			{
				return;
			}

			_DocumentCardGridControl.ReadOnly = isReadOnly;
		}

		public event CancelEventValueHandler BeforeLocking;
		public event EventHandler AfterLocked;

		/// <summary>
		/// Shows or clears an error icon next to the field's editor control. Fields without an
		/// editor control are ignored, and a null or empty message clears the error.
		/// </summary>
		public void SetError(IDocumentCardGridField documentCardGridField, string message)
		{
			if (documentCardGridField == null || documentCardGridField.ControlsGridRow.Edit == null ||
				documentCardGridField.ControlsGridRow.Edit.Control == null)
			{
				return;
			}

			if (string.IsNullOrEmpty(message))
			{
				_ErrorProvider.SetError(documentCardGridField.ControlsGridRow.Edit.Control, string.Empty);
				return;
			}

			_ErrorProvider.SetIconPadding(documentCardGridField.ControlsGridRow.Edit.Control,
										  documentCardGridField.ControlsGridRow.Edit.ErrorProviderPosition);
			_ErrorProvider.SetError(documentCardGridField.ControlsGridRow.Edit.Control, message);
		}

		/// <summary>
		/// Validates every editable field and puts focus on the failing field with the lowest
		/// display index. Example: a required empty field at index 4 and an out-of-range number at
		/// index 2 make CanSave false and focus the field at index 2.
		/// </summary>
		public override bool CanSave
		{
			get
			{
				bool result = base.CanSave;
                IDocumentCardField firstRequiredEmptyField = null;

				foreach (IDocumentCardGridField documentCardGridField in _DocumentCardGridControl.Fields)
				{
					if (documentCardGridField != null && !documentCardGridField.ReadOnly)
					{
						// Validate is called on masked editors before any of the checks below.
						if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellMaskEdit)
						{
							DevAge.Windows.Forms.DevAgeMaskedTextBox maskedTextBox = ((IControlsGridCell)documentCardGridField.ControlsGridRow.Edit).Control as DevAge.Windows.Forms.DevAgeMaskedTextBox;
							if (maskedTextBox != null) 
							{
								maskedTextBox.Validate();
							}
						}

						// A single reference whose name cannot be resolved fails the card. The
						// continue skips this field's required and range checks.
						if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellObjectPropertyValueEdit)
						{
							ObjectReferenceValueEditorControl referenceControl =
								((IControlsGridCell)documentCardGridField.ControlsGridRow.Edit).Control as ObjectReferenceValueEditorControl;
							if (referenceControl != null)
							{
								if (!referenceControl.CanResolveName)
								{
									result = false;
									firstRequiredEmptyField = _GetFieldByHightIndex(firstRequiredEmptyField, documentCardGridField);
									continue;
								}
							}
						}

						if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellObjectPropertyMultiValueEdit)
						{
							ObjectReferenceMultiValueEditorControl referenceControl =
								((IControlsGridCell)documentCardGridField.ControlsGridRow.Edit).Control as ObjectReferenceMultiValueEditorControl;
							if (referenceControl != null)
							{
								// A multi-reference editor gets one attempt to resolve its names.
								// If it is still unresolved the card fails, but this field is not
								// considered for focus.
								if (referenceControl.ResolveState != ResolveState.Resolved)
								{
									referenceControl.ResolveNames();
								}

								if (referenceControl.ResolveState != ResolveState.Resolved)
								{
									result = false;

									continue;
								}
							}
						}

						// Because the || stops at the first failure, a failed required check means
						// the range check and its error message are not run for this field.
						if (!_ValidateRequiredField(documentCardGridField)
						|| !_ValidateMinMaxField(documentCardGridField))
						{
							result = false;
							firstRequiredEmptyField = _GetFieldByHightIndex(firstRequiredEmptyField, documentCardGridField);
						}
					}
				}

				if (firstRequiredEmptyField != null)
				{
					_ActivateRequiredField(firstRequiredEmptyField);
				}

				return result;
			}
		}

		/// <summary>
		/// Checks numeric bounds for decimal cells and minimum length for text boxes, and sets or
		/// clears the field's error. Every other cell type passes. An empty numeric cell and empty
		/// text always pass.
		/// </summary>
		private bool _ValidateMinMaxField(IDocumentCardGridField documentCardGridField)
		{
			if (documentCardGridField == null)
			{
				return true;
			}

			if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellDecimal)
			{
				if (!documentCardGridField.Empty)
				{
					ControlsGridCellDecimal controlsGridCellDecimal = (documentCardGridField.ControlsGridRow.Edit as ControlsGridCellDecimal);

					bool result = true;
					string append = string.Empty;
					// The message names every bound the cell has, even when only one of them is
					// broken. Example: bounds 0 and 100 with the value 150 give one message that
					// names both bounds.
					if (controlsGridCellDecimal.MinimumValue != null)
					{
						append = string.Format(Resources.NotLessThan, ((ControlsGridCellDecimal)documentCardGridField.ControlsGridRow.Edit).MinimumValue);
						if (controlsGridCellDecimal.MinimumValue.Value > Convert.ToDecimal(controlsGridCellDecimal.Value))
						{
							result = false;
						}
					}

					if (controlsGridCellDecimal.MaximumValue != null)
					{
						if (!string.IsNullOrEmpty(append))
						{
							append += Resources.And;
						}
						append += string.Format(Resources.NotGreaterThan, ((ControlsGridCellDecimal)documentCardGridField.ControlsGridRow.Edit).MaximumValue);
						if (controlsGridCellDecimal.MaximumValue.Value < Convert.ToDecimal(controlsGridCellDecimal.Value))
						{
							result = false;
						}
					}

					if (!result)
					{
						SetError(documentCardGridField, string.Format(Resources.TheValueMustBe, append));
						return false;
					}
				}
				SetError(documentCardGridField, string.Empty);
				return true;
			}

			// Length is checked only for non-empty text, so an empty optional field passes. The
			// hint to leave the field empty is added only when the field is not required. Example:
			// MinLength 5 with "abc" fails.
			if (documentCardGridField.ControlsGridRow.Edit is ControlsGridCellTextBox)
			{
				ControlsGridCellTextBox textBoxCell = (documentCardGridField.ControlsGridRow.Edit as ControlsGridCellTextBox);

				string text = textBoxCell.Value as string;
				if (textBoxCell.MinLength != null && !string.IsNullOrEmpty(text))
				{
					if (text.Length < textBoxCell.MinLength)
					{
						SetError(documentCardGridField, string.Format(Resources.NeedToInput, 
							textBoxCell.MinLength.Value, 
							_Ending(textBoxCell.MinLength.Value),
							documentCardGridField.ValueRequired ? string.Empty : Resources.OrLeaveThisFieldEmpty));
						return false;
					}
				}
				SetError(documentCardGridField, string.Empty);
				return true;
			}

			return true;
		}

		/// <summary>
		/// Chooses the word-ending resource for a count: 2, 3 and 4 get A, anything above 4 gets
		/// Ov, and 0, 1 or a negative count get none.
		/// </summary>
		private string _Ending(int value)
		{
			if (value == 2 || value == 3 || value == 4)
			{
				return Resources.A;
			}
			else
			if (value > 4)
			{
				return Resources.Ov;
			}
			return string.Empty;
		}

		private void _ActivateRequiredField(IDocumentCardField requiredEmptyField)
		{
			_DocumentCardGridControl.ActivateField(requiredEmptyField);
		}

		/// <summary>
		/// A required field whose editor reports empty gets the not-selected message for reference,
		/// child-document and multi-reference formats, and the field-required message for all
		/// others. In every other case the error is cleared.
		/// </summary>
		protected bool _ValidateRequiredField(IDocumentCardField documentCardField)
		{
			IDocumentCardGridField field = documentCardField as IDocumentCardGridField;
			if (field != null && documentCardField.ValueRequired && field.ControlsGridRow.Edit.IsEmpty)
			{
				if (field.Attribute.Format == AttributeFormat.ObjectReference || field.Attribute.Format == AttributeFormat.ChildDocument || field.Attribute.Format == AttributeFormat.ObjectReferences)
				{
					SetError(field, Resources.NotSelectValue);
				}
				else
				{
					SetError(field, Resources.FieldRequired);
				}
				return false;
			}
			SetError(field, string.Empty);
			return true;
		}

		/// <summary>
		/// A card that was new is locked once it is saved. The snapshot is retaken after the base
		/// finishes, so later old values are the saved ones.
		/// </summary>
		public override void SaveCompleted()
		{
			if (IsNew)
			{
				Locked = true;
			}
			base.SaveCompleted();
			_ReloadInitialValues();
		}

		public event CancelFieldChangeEventHandler BeforeFieldChanged;
		public event FieldChangeEventHandler AfterFieldChanged;

		/// <summary>
		/// The data-site members hand off to the grid's default site. BeforeValueChanged and
		/// AfterValueChanged add read-only checks, the form's own events and change tracking around
		/// that call.
		/// </summary>
		public object QueryCellValue(IObjectHolder dataObject, IDocumentCardField documentCardField, DataGridViewCellValueEventArgs e)
		{
			return _DocumentCardGridControl.DefaultDocumentCardDataSite.QueryCellValue(dataObject, documentCardField, e);
		}

		public void BeforeRowAdd(IObjectHolder dataObject, IDocumentCardField documentCardField, out bool cancel)
		{
			_DocumentCardGridControl.DefaultDocumentCardDataSite.BeforeRowAdd(dataObject, documentCardField, out cancel);
		}

		public void AfterRowAdd(IObjectHolder dataObject, IDocumentCardField documentCardField, ControlsGridRow row, int rowIndex)
		{
			_DocumentCardGridControl.DefaultDocumentCardDataSite.AfterRowAdd(dataObject, documentCardField, row, rowIndex);
		}

		/// <summary>
		/// A read-only card lets the change through without raising BeforeFieldChanged. A
		/// subscriber that cancels stops the change before the default site is asked.
		/// </summary>
		public void BeforeValueChanged(IObjectHolder dataObject, IDocumentCardField documentCardField, out bool cancel)
		{
			cancel = false;

			if (ReadOnly)
			{
				return;
			}

			if (BeforeFieldChanged != null)
			{
				CancelFieldChangeEventArgs e = new CancelFieldChangeEventArgs(
					dataObject, documentCardField, false);
				BeforeFieldChanged(this, e);
				if (e.Cancel)
				{
					cancel = true;
					return;
				}
			}

			_DocumentCardGridControl.DefaultDocumentCardDataSite.
				BeforeValueChanged(dataObject, documentCardField, out cancel);
		}

		/// <summary>
		/// Reports the edited value to the base change tracking, then raises AfterFieldChanged and
		/// validates the field again. Nothing is reported while loading, for fields without an
		/// attribute, or for fields marked DontProcessValue.
		/// </summary>
		public void AfterValueChanged(IObjectHolder dataObject, IDocumentCardField documentCardField)
		{
			if (ReadOnly)
			{//Так должно быть
				return;
			}

			_DocumentCardGridControl.DefaultDocumentCardDataSite.
				AfterValueChanged(dataObject, documentCardField);

			if (_LoadObject || documentCardField.Attribute == null)
			{
				return;
			}

			if (documentCardField.DontProcessValue)
			{
				return;
			}

			// A null value is reported as a deletion.
			if (documentCardField.Value == null)
			{
				ProcessValueDeleted(documentCardField.Attribute.Tag);
			}
			else
			{
				// Date values are always reported with DateTime.MinValue as the old value, not the
				// value from the snapshot.
				if (documentCardField.Value is DateTime)
				{
					ProcessValueChanged(documentCardField.Attribute.Tag, DateTime.MinValue, documentCardField.Value);
				}
				else if (documentCardField.Attribute.Format == AttributeFormat.Text && documentCardField.Value is string)
				{
					// Text-format values are passed to ProcessValueChanged as UTF-8 bytes, both
					// old and new, which matches how QueryCellValue decodes binary text. A missing
					// old value becomes an empty byte array.
					object oldValue;
					_InitialValues.TryGetValue(documentCardField.Attribute.Tag, out oldValue);
					ProcessValueChanged(
						documentCardField.Attribute.Tag, 
						oldValue == null ? new byte[0] : Encoding.UTF8.GetBytes((string)oldValue),
                        documentCardField.Value == null
                            ? new byte[0]
                            : Encoding.UTF8.GetBytes((string)documentCardField.Value));
				}
				else if (documentCardField.Attribute.Format == AttributeFormat.String || documentCardField.Attribute.Format == AttributeFormat.StringMultiLine)
				{
					object oldValue;

					// String changes are reported only for tags that are in the snapshot. Clearing
					// the text to empty counts as a deletion.
					if (_InitialValues.TryGetValue(documentCardField.Attribute.Tag, out oldValue))
					{
						if (!string.IsNullOrEmpty(documentCardField.Value as string))
						{
							ProcessValueChanged(documentCardField.Attribute.Tag, oldValue, documentCardField.Value);
						}
						else
						{
							ProcessValueDeleted(documentCardField.Attribute.Tag);
						}
					}
				}
				else
				{
					object oldValue;

					// Other formats are also reported only for tags that are in the snapshot. For
					// tags whose type code, with flags removed, equals that one constant, a null
					// old value is replaced by the unspecified OID before reporting.
					if (_InitialValues.TryGetValue(documentCardField.Attribute.Tag, out oldValue))
					{
						if (oldValue == null && 
							PropertyTag.TypeRemoveFlags(documentCardField.Attribute.Tag.Type) == 3840)
						{
							oldValue = ApplicationServer.Converters.OID.Unspecified;
						}
						ProcessValueChanged(documentCardField.Attribute.Tag, oldValue, documentCardField.Value);
					}
				}
			}

			if (AfterFieldChanged != null)
			{
				AfterFieldChanged(this, new FieldChangeEventArgs(dataObject, documentCardField));
			}

			// Errors are refreshed after every processed change, so a corrected field loses its
			// icon at once.
			_ValidateRequiredField(documentCardField);
			_ValidateMinMaxField(documentCardField as IDocumentCardGridField);
		}

		public IControlsGridCellLabel CreateControlsGridCellLabel(IDocumentCardField documentCardField)
		{
			return _DocumentCardGridControl.DefaultDocumentCardDataSite.CreateControlsGridCellLabel(documentCardField);
		}

		public IControlsGridCellEdit CreateControlsGridCellEdit(IDocumentCardField documentCardField,
			ApplicationServer.UserSettings.IUserSettingsManager settingsManager)
		{
			return _DocumentCardGridControl.DefaultDocumentCardDataSite.CreateControlsGridCellEdit(documentCardField, settingsManager);
		}

		/// <summary>
		/// A stored card is read-only unless it is locked. A new card is never read-only.
		/// </summary>
		private bool _InternalReadOnly
		{
			get
			{
				bool result;

				if (IsNew)
				{
					result = false;
				}
				else
				{
					result = !Locked;
				}

				return result;
			}
		}

		public string InitialName
		{
			get { return _InitName; }
			set { _InitName = value; }
		}

		/// <summary>
		/// The grid's own ReadOnly follows the lock state, not the assigned value. The assigned
		/// value goes only to the base.
		/// </summary>
		public override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				_DocumentCardGridControl.ReadOnly = _InternalReadOnly;
				base.ReadOnly = value;
			}
		}

		#endregion

		#region IFormDesignSupport Members

		/// <summary>
		/// Writes the current order and visibility back into the given settings, but only when the
		/// grid reports layout changes. Settings for tags that have no field on the card are left
		/// as they are.
		/// </summary>
		public void FormDesignSave(IFieldSettingsCollection fieldsSettings)
		{
			if (!FormDesignDirty)
			{
				return;
			}

			foreach (IFieldSettings fs in fieldsSettings)
			{
				if (fs != null && fs.Attribute != null)
				{
					IDocumentCardGridField field = Fields[fs.Attribute.Tag];
					if (field != null)
					{
						fs.DisplayIndex = field.DisplayIndex;
						fs.Visible = field.Visible;
					}
				}
			}
		}

		/// <summary>
		/// Ignored until the form is activated. On first load, ActivateRoutine applies the settings
		/// itself.
		/// </summary>
		public void FormDesignLoad(IFieldSettingsCollection fieldsSettings)
		{         
			if (!Activated)
			{
				return;
			}

			_DocumentCardGridControl.ControlsGrid.SuspendLayoutEx();
			try
			{
				_ApplyFieldSettings(fieldsSettings);
			}
			finally
			{
				_DocumentCardGridControl.ControlsGrid.ResumeLayoutEx();
			}
		}

		/// <summary>
		/// Builds a default layout in the given settings and applies it. Required fields come
		/// first, then optional ones, each group sorted by display name and made visible, followed
		/// by settings for tags that are not on the card. Example: required Amount and Date and
		/// optional Note get 0, 1 and 2, and the remaining settings start from 3. Nothing happens
		/// when there are no fields or no settings.
		/// </summary>
		public void FormDesignReset(IFieldSettingsCollection fieldsSettings)
		{
			if (Fields.Count == 0 || fieldsSettings.Count == 0)
			{
				return;
			}

			Dictionary<DS.TPropertyTag, IFieldSettings> settingsIndexes = 
				new Dictionary<DS.TPropertyTag, IFieldSettings>(
					PropertyTag.EqualityComparer.Instance);

			// Settings with an empty tag are not indexed, so they never join the sorted groups.
			foreach (IFieldSettings fieldSetting in fieldsSettings)
			{
				if (!PropertyTag.IsEmpty(fieldSetting.Attribute.Tag))
				{
					settingsIndexes[fieldSetting.Attribute.Tag] = fieldSetting;
				}
			}

			List<DS.TPropertyTag> hideTags = new List<DS.TPropertyTag>();
			foreach (IDocumentCardGridField field in Fields)
			{
				hideTags.Add(field.Attribute.Tag);
			}

			//Видимые поля отебниги по типу и имени
			SortedDictionary<string, IFieldSettings> visibleRequire = 
				new SortedDictionary<string, IFieldSettings>();
			SortedDictionary<string, IFieldSettings> visibleNotRequire = 
				new SortedDictionary<string, IFieldSettings>();
			// Display names are the sort keys. When two fields share a display name, the group
			// keeps only the setting of the later one.
			foreach (IDocumentCardGridField field in Fields)
			{
				if (settingsIndexes.ContainsKey(field.Attribute.Tag))
				{
					if (field.AttributeDescription.ValueRequired)
					{
						visibleRequire[field.DisplayName] = 
                            settingsIndexes[field.Attribute.Tag];
					}
					else
					{
						visibleNotRequire[field.DisplayName] =
							settingsIndexes[field.Attribute.Tag];
					}
					settingsIndexes[field.Attribute.Tag].Visible = true;
				}
			}
			// An empty group returns -1, and a negative start is treated as 0. So when there are
			// no required fields, the optional group starts at 0.
			int maxIndex = _SetCorrectIndexForFieldsSettings(visibleRequire, 0);
            maxIndex = _SetCorrectIndexForFieldsSettings(visibleNotRequire, maxIndex);

			foreach (IFieldSettings fieldSetting in fieldsSettings)
			{
				if (!hideTags.Contains(fieldSetting.Attribute.Tag))
				{
					fieldSetting.DisplayIndex = maxIndex;
                    maxIndex++;
				}
			}

			_ApplyFieldSettings(fieldsSettings);
		}

		/// <summary>
		/// Set correct index for start position in startPos
		/// </summary>
		/// <returns> return start position of next range </returns>
		private int _SetCorrectIndexForFieldsSettings(SortedDictionary<string, IFieldSettings> fields, int startPos)
		{
			if (fields.Count == 0)
			{
				return -1;
			}
			if (startPos < 0)
			{
				startPos = 0;
			}
			foreach (KeyValuePair<string, IFieldSettings> pair in fields)
			{
				pair.Value.DisplayIndex = startPos;
				startPos++;
			}
			return startPos;
		}

		#endregion

		#region IFormFormDesignControl

		public event EventHandler OnDesignDirtyChanged;
		private void _FireOnDesignDirtyChanged()
		{
			if (OnDesignDirtyChanged != null)
				OnDesignDirtyChanged(this, EventArgs.Empty);
		}

		public bool FormDesignDirty
		{
            get { return _DocumentCardGridControl.ControlsGrid.FieldsSettingsDirty; }
		}

		/// <summary>
		/// The grid's ReadOnly state, saved on entering design mode and restored on leaving it.
		/// </summary>
		private bool _DocumentCardGridControlReadonlySafeState;
		public bool FormDesignMode
		{
			get
			{
				return _DocumentCardGridControl.ControlsGrid.GridDesignMode;
			}
			// In design mode the card is forced read-only, so only the layout can change. Row
			// repositioning is off during the switch and on again afterwards.
			set
			{
				try
				{
					_DocumentCardGridControl.ControlsGrid.AllowedRepositionRows = false;
					if (value)
					{
						_DocumentCardGridControlReadonlySafeState = _DocumentCardGridControl.ReadOnly;						
						_DocumentCardGridControl.ReadOnly = true;
					}
					else
					{
						_DocumentCardGridControl.ReadOnly = _DocumentCardGridControlReadonlySafeState;						
					}
				}
				finally
				{
					_DocumentCardGridControl.ControlsGrid.GridDesignMode = value;
				}
				_DocumentCardGridControl.ControlsGrid.AllowedRepositionRows = true;
			}
		}

		#endregion

		#region IFormInitialProperties

		/// <summary>
		/// When non-empty, only these tags are shown. It must be set before activation to take
		/// effect.
		/// </summary>
		private DS.TPropertyTag[] _ShowFields;
		public DS.TPropertyTag[] ShowFields
		{
			get { return _ShowFields; }
			set { _ShowFields = value; }
		}

		/// <summary>
		/// Tags to leave off the card. Only the keys are used, so adding a tag twice does no harm.
		/// </summary>
		private Dictionary<DS.TPropertyTag, object> _HideFields = new Dictionary<DS.TPropertyTag, object>();
		public void AddInHideFields(DS.TPropertyTag[] hideFields)
		{
			if (hideFields == null || hideFields.Length == 0)
			{
				return;
			}

			if (_HideFields == null)
			{
				_HideFields = new Dictionary<DS.TPropertyTag, object>();
			}

			for (int i = 0; i < hideFields.Length; i++)
			{
				_HideFields[hideFields[i]] = null;
			}
		}
		/// <summary>
		/// Extra actions appended to the action manager when the buttons are initialized.
		/// </summary>
		private List<FUIS.Action> _ExternalActions;
		public void AddExternalAction(params FUIS.Action[] actions)
		{
			if (actions == null || actions.Length == 0)
			{
				// A null or empty call throws ArgumentException.
				throw new ArgumentException("actions");
			}
			if (_ExternalActions == null)
			{
				_ExternalActions = new List<FUIS.Action>();
			}
			_ExternalActions.AddRange(actions);
		}

		#endregion

		/// <summary>
		/// Обработка событий действий формы
		/// </summary>
		/// <param name="actionUniqueName">Название действия, которое необходимо обработать</param>
		public override void ActionPerform(string actionUniqueName)
		{
			// The base handles its own actions first. Then the name is matched against this card's
			// actions, and an unknown name does nothing here.
			base.ActionPerform(actionUniqueName);

			if (actionUniqueName == ActionNames.ActionLock)
			{
				_ActionLock_Perform();
				return;
			}

			if (actionUniqueName == ActionNames.ActionUnlock)
			{
				_ActionUnlock_Perform();
				return;
			}

            if (actionUniqueName == ActionDeleteDocumentName)
            {
                _ActionDeleteDocument_Perform();
                return;
            }

            if (actionUniqueName == ActionCopyLinkName)
            {
                _ActionCopyLink_Perform();
                return;
            }
            
		    if (actionUniqueName == ActionShowAllParentsName)
            {
                _ActionShowAllParents_Perform(); 
                return;
            }

            if (actionUniqueName == ActionCreateCopyDocumentName)
			{
				_ActionCreateCopyDocument_Perform();
				return;
			}

            if (actionUniqueName == ActionPropertiesName)
            {
                _ActionPropertiesName_Perform();
                return;
            }
            
		}

		#endregion

		#region Component Designer generated code

		private IContainer components;
		private DocumentCardGridControl _DocumentCardGridControl;
		private ErrorProvider _ErrorProvider;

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
			this.components = new Container();
			this._DocumentCardGridControl = new DocumentCardGridControl();
			this._ErrorProvider = new ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
            // 
            // _DocumentCardGridControl
            // 
            this._DocumentCardGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DocumentCardGridControl.Location = new System.Drawing.Point(0, 0);
            this._DocumentCardGridControl.Name = "_DocumentCardGridControl";
            this._DocumentCardGridControl.ReadOnly = false;
            this._DocumentCardGridControl.Size = new System.Drawing.Size(571, 370);
            this._DocumentCardGridControl.TabIndex = 0;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // DocumentCardInplaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DocumentCardGridControl);
            this.Name = "DocumentCardInplaceForm";
            this.Size = new System.Drawing.Size(571, 370);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
		}

		#endregion
	}

	#endregion
}
