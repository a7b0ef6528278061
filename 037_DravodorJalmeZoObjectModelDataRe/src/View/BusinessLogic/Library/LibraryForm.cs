/*
 * Shows and edits one library object: its display name, description and category icon, plus a grid
 * of the document types held in its DocumentTypes attribute. ActivateRoutine loads the editors
 * from ObjectHolder, opens and filters the grid's container, and only then attaches the change
 * handlers; Shutdown releases the container, unlocks the editors and detaches those handlers. Name
 * and icon edits stay local until SaveRoutine. A new library is moved to a new category, while an
 * existing one is renamed or gets a new icon only when that value changed. The context menu and
 * the action buttons share one enabled state, recomputed on every selection change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Scripts;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectImageControl;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library
{
	/// <summary>
	/// A view to the Library members.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.ToolboxItem(false)]
	public class LibraryForm : BasePropertiesControl
	{
		#region Designer's Interface

		/// <summary>
		/// Unique name of the view. 
		/// </summary>
		/// <remarks>Is used for overwriting view classes in container.</remarks>
		public static string UniqueName = typeof(LibraryForm).FullName;

		/// <summary>
		/// Name of the action for Export Library.
		/// </summary>
		public static string ActionExportLibraryName = "_ActionExportLibrary";

		#endregion

		/// <summary>
		/// These menu items mirror the Create, Edit and Delete buttons. Their enabled state is
		/// copied from the buttons each time the menu opens, so the buttons alone hold that state.
		/// </summary>
		private ContextMenuStrip _ContextMenuStrip;
		private ToolStripItem _ToolStripItemCreate;
		private ToolStripItem _ToolStripItemEdit;
		private ToolStripItem _ToolStripItemDelete;

		/// <summary>
		/// Display name as loaded in ActivateRoutine or as last saved. DirtyName compares the
		/// trimmed text box against it.
		/// </summary>
		private string _InitializeName;
		/// <summary>
		/// Icon currently chosen: the category icon, the default resource, or an image from the
		/// picker. SelectedImage falls back to the button image when this is null.
		/// </summary>
		private Image _SelectedImage;
		/// <summary>
		/// Set only when the picker returns an image. SaveCompleted and Shutdown clear it.
		/// </summary>
		private bool _IconDirty = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _ImageButton;
		private System.Windows.Forms.TextBox _NameTextBox;
		private System.Windows.Forms.Label _NameLabel;
		private System.Windows.Forms.GroupBox _DocumentTypeGroupBox;
		private ObjectContainerControl _ObjectContainerControl;
		private System.Windows.Forms.Button _DeleteButton;
		private System.Windows.Forms.Button _EditButton;
		private System.Windows.Forms.Button _CreateButton;
		private System.Windows.Forms.TextBox _DescriptionTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;

		/// <summary>
		/// Creates an instance.
		/// </summary>
		public LibraryForm()
		{
			// InitializeComponent must run first, because the menu copies its text and images from
			// the designer-created buttons.
			InitializeComponent();
			_InitializeMenu();
		}

		private void _InitializeMenu()
		{
			//create
			_ContextMenuStrip = new ContextMenuStrip();
			_ToolStripItemCreate = new ToolStripMenuItem();
			_ToolStripItemCreate.Text = _CreateButton.Text;
			_ToolStripItemCreate.Image = _CreateButton.Image;
			_ToolStripItemCreate.Click +=new EventHandler(_CreateButton_Click);
			_ContextMenuStrip.Items.Add(_ToolStripItemCreate);
			//edit
			_ToolStripItemEdit = new ToolStripMenuItem();
			_ToolStripItemEdit.Text = _EditButton.Text;
			_ToolStripItemEdit.Image = _EditButton.Image;
			_ToolStripItemEdit.Click +=new EventHandler(_EditButton_Click);
			_ContextMenuStrip.Items.Add(_ToolStripItemEdit);
			//delete
			_ToolStripItemDelete = new ToolStripMenuItem();
			_ToolStripItemDelete.Text = _DeleteButton.Text;
			_ToolStripItemDelete.Image = _DeleteButton.Image;
			_ToolStripItemDelete.Click+=new EventHandler(_DeleteButton_Click);
			_ContextMenuStrip.Items.Add(_ToolStripItemDelete);
			//event
			_ContextMenuStrip.Opening+=new System.ComponentModel.CancelEventHandler(_ContextMenuStrip_Opening);
		}

		/// <summary>
		/// Runs from ActionPerform. The using block disposes the wizard once its modal dialog
		/// closes.
		/// </summary>
		private void _ActionExportLibrary_Perform()
		{
			using (Export.Wizard wizard = new Export.Wizard(ObjectHolder))
			{
				wizard.ShowDialog();
			}
		}

		void _ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//create
			_ToolStripItemCreate.Enabled = _CreateButton.Enabled;
			//edit
			_ToolStripItemEdit.Enabled = _EditButton.Enabled;
			//delete
			_ToolStripItemDelete.Enabled = _DeleteButton.Enabled;
		}

		/// <summary>
		/// True when DenyRemove or ReadOnly exists and is true. A missing attribute, or no holder
		/// at all, counts as false. For example, DenyRemove true with ReadOnly absent gives true.
		/// The result locks the editors, ignores icon clicks and disables create, export and
		/// delete.
		/// </summary>
		private bool LibraryReadOnly
		{
			get
			{
				bool denyRemove = false;
				bool readOnly = false;
				if (ObjectHolder != null)
				{
					IObjectPropertyHolder prop = ObjectHolder[DocumentsLibrary.Attributes.DenyRemove.Tag];
					if (prop != null && prop.Exists)
						denyRemove = prop.BoolValue;

					prop = ObjectHolder[DocumentsLibrary.Attributes.ReadOnly.Tag];
					if (prop != null && prop.Exists)
						readOnly = prop.BoolValue;
				}

				return denyRemove || readOnly;
			}
		}

		/// <summary>
		/// Activates the editors.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			//InitializeName
			if (ObjectHolder[PropertyTags.DisplayName].Exists)
				_InitializeName = ObjectHolder[PropertyTags.DisplayName].StringValue;
			else
				_InitializeName = string.Empty;

			//Description
			if (ObjectHolder[DocumentsLibrary.Attributes.Description.Tag].Exists)
				_DescriptionTextBox.Text = ObjectHolder[DocumentsLibrary.Attributes.Description.Tag].StringValue;
			else
				_DescriptionTextBox.Text = string.Empty;

			// This only ever sets ReadOnly to true. Shutdown resets both boxes to false, so a
			// reused view does not stay locked.
			if (LibraryReadOnly)//denyRemove || ro
			{
				// Deny modification of caption
				_NameTextBox.ReadOnly = true;
				_DescriptionTextBox.ReadOnly = true;
			}

			//Image
			using (IObjectHolder category = ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID].OpenObject(new IAttributeDescriptionHolder[0]))
			{
				// The icon lives on the library's category object, which is opened through
				// ObjectCategoryOID and disposed by the enclosing using block.
				if (category[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon].Exists)
				{
					using (System.IO.Stream stream = category[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon].OpenStream(BinaryStreamAccessMode.Read,true))
					{
						// Rewinds the stream so decoding starts at its first byte.
						stream.Position = 0;
						using (Image streamImage = Image.FromStream(stream))
						{
							// Image.FromStream needs its stream kept open. Copying into a new
							// Bitmap gives an image that stays valid after the stream and
							// streamImage are disposed.
							_SelectedImage = new Bitmap(streamImage);
						}
					}
				}
				else
				{
					// Used when the category has no icon. SaveRoutine stores this image for a new
					// library.
					_SelectedImage = Resources.data_copy;
				}
				_SetImage(_SelectedImage);
			}

			//NameLibrary
			_NameTextBox.Text = _InitializeName;

			//DocumentTypes
			_InitializeContainer();

			//advice
			_AdviceEvents();
		}

		private void _SetImage(Image image)
		{
			// The button shows the image after IconManager processes it at 48 by 48, while
			// _SelectedImage keeps the image as chosen.
			_ImageButton.Image = IconManager.ResizeIconAndFixTransparency(image, 48, 48);
		}

		private void _InitializeContainer()
		{
			// The columns are rebuilt first. The old container is then detached and disposed
			// before a new one is opened from the DocumentTypes attribute.
			InitializeColumns();
			//1. Initialize
			_ReleaseObjectContainer();
			// The restriction keeps only rows whose category OID equals the document type
			// category. It is built as an AND table restriction holding that single condition.
			_ObjectContainerControl.ObjectContainer = ObjectHolder[DocumentsLibrary.Attributes.DocumentTypes.Tag].OpenChildrenObjectsContainer();
			//2.Restriction
			_ObjectContainerControl.RestrictObjectContainer(
				new TableRestrictionHelper(
					DS.resAND.ConstVal,
					new IRestrictionHelper[] { 
						new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID,DS.relopEQ.ConstVal)
					}).GetTableRestriction());
		}

		private void _ReleaseObjectContainer()
		{
			// Detaching before disposing keeps the control from holding a disposed container. This
			// runs both when the container is reinitialized and on Shutdown.
			IObjectContainer container = _ObjectContainerControl.ObjectContainer;
			_ObjectContainerControl.ObjectContainer = null;
			IDisposable disposable = container as IDisposable;
			disposable.TryDispose();
		}

		private void InitializeColumns()
		{
			// Очищаем текущие колонки
			_ObjectContainerControl.Columns.Clear();
			// Adding Category Icon
			ICategoryDescriptionHolder categoryDescriptionHolder = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID })[0];
			// The icon column is added only when the category and its Icon attribute description
			// are both found. The display name column is always added, fills the remaining width
			// and sorts ascending.
			if (categoryDescriptionHolder != null)
			{
				IAttributeDescriptionHolder adh = categoryDescriptionHolder[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Icon];
				if (adh != null)
				{
					_ObjectContainerControl.Columns.Add(adh);
				}
			}
			// Kept in ColumnName so that Sort can refer to it.
			ColumnName = _ObjectContainerControl.Columns.Add(ObjectHolder.Category[PropertyTags.DisplayName]);
			ColumnName.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

			_ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { ColumnName }, new System.Windows.Forms.SortOrder[] { System.Windows.Forms.SortOrder.Ascending });
		}

		#region ColumnName
		/// <summary>
		/// The column Name.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataGridViewFieldSettings ColumnName
		{
			get;
			private set;
		}
		#endregion ColumnName

		/// <summary>
		/// Saves the form preferences to the object holder.
		/// </summary>
		protected override void SaveRoutine()
		{
			// Base save runs first. For a new library, the display name is written and
			// LibraryManager moves the library to a new category, given the icon as bytes. For an
			// existing library, the icon and the name are written only if they changed.
			base.SaveRoutine();
			//create
			if (IsNew)
			{
				ObjectHolder[PropertyTags.DisplayName].StringValue = NameText;

				ObjectHolder.Session.LibraryManager.UpdateLibraryToNewCategory(
						ObjectHolder,
						ImageHelper.ImageGetBytes(SelectedImage));
			}
			//edit
			else
			{
				//image
				if (IconDirty)
				{
					ImageHelper.SaveIconToCategory(ObjectHolder.Session, ObjectHolder.CategoryId, SelectedImage);
				}
				//name
				if (DirtyName)
				{
					// The rename goes through LibraryManager with the trimmed text, instead of
					// writing DisplayName directly as the new-library branch does.
					ObjectHolder.Session.LibraryManager.RenameLibrary(ObjectHolder, NameText);
				}
			}
		}

		private bool IconDirty
		{
			get
			{ return _IconDirty; }
		}

		private Image SelectedImage
		{
			get
			{
				// Returns the picked or loaded image when there is one, otherwise whatever the
				// button currently shows.
				if (_SelectedImage != null)
				{
					return _SelectedImage;
				}
				return _ImageButton.Image;
			}
		}

		/// <summary>
		/// Takes the saved name as the initial one and resets the icon state.
		/// </summary>
		public override void SaveCompleted()
		{
			base.SaveCompleted();
			// The saved trimmed name becomes the new baseline, so DirtyName turns false. Rewriting
			// the box normalizes it, for example " Lib " becomes "Lib".
			_InitializeName = NameText;
			_NameTextBox.Text = NameText;
			_IconDirty = false;
		}

		/// <summary>
		/// Detaches the event listeners.
		/// </summary>
		public override void Shutdown()
		{
			// The container is released and the editors unlocked before base.Shutdown runs. The
			// handlers attached in ActivateRoutine are removed last.
			_ReleaseObjectContainer();
			_NameTextBox.ReadOnly = false;
			_DescriptionTextBox.ReadOnly = false;
			_ImageButton.Enabled = true;
			base.Shutdown();

			_IconDirty = false;
			_UnadviceEvents();
		}

		private void _UnadviceEvents()
		{
			// Removing with new delegate instances works because delegates compare equal when they
			// share a target and a method.
			_NameTextBox.TextChanged -= new System.EventHandler(_NameTextBox_TextChanged);
			_DescriptionTextBox.TextChanged -= new System.EventHandler(_DescriptionTextBox_TextChanged);
			_ObjectContainerControl.SelectionChanged -= new System.EventHandler(_ObjectContainerControl_SelectionChanged);
			_ObjectContainerControl.DataGridView.MouseDoubleClick -= new MouseEventHandler(_ObjectContainerControl_MouseDoubleClick);
			_ObjectContainerControl.DataGridView.MouseDown -= new MouseEventHandler(_ObjectContainerControl_MouseDown);
		}

		private void _AdviceEvents()
		{
			_NameTextBox.TextChanged += new System.EventHandler(_NameTextBox_TextChanged);
			_DescriptionTextBox.TextChanged += new System.EventHandler(_DescriptionTextBox_TextChanged);
			_ObjectContainerControl.SelectionChanged += new System.EventHandler(_ObjectContainerControl_SelectionChanged);
			_ObjectContainerControl.DataGridView.MouseDoubleClick += new MouseEventHandler(_ObjectContainerControl_MouseDoubleClick);
			_ObjectContainerControl.DataGridView.MouseDown += new MouseEventHandler(_ObjectContainerControl_MouseDown);
		}

		private void _ObjectContainerControl_MouseDown(object sender, MouseEventArgs e)
		{
			// Only a right click on a real column (index 0 or above) can open the menu. The row
			// check happens in OnContextMenuShown.
			DataGridView.HitTestInfo htInfo = _ObjectContainerControl.DataGridView.HitTest(e.X, e.Y);
			if (e.Button == MouseButtons.Right && htInfo.ColumnIndex >= 0)
			{
				// The screen mouse position is converted to this control's coordinates, because
				// the menu is shown relative to this.
				OnContextMenuShown(PointToClient(Control.MousePosition), htInfo.ColumnIndex, htInfo.RowIndex);
			}
		}

		private void OnContextMenuShown(System.Drawing.Point location, int columnIndex, int rowIndex)
		{
			// A row index of -1 means the click hit the header, so no menu is shown.
			if (rowIndex != -1)
			{
				_ContextMenuStrip.Show(this, location);
			}
		}

		private void _ObjectContainerControl_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo htInfo = _ObjectContainerControl.DataGridView.HitTest(e.X, e.Y);
			// Only a left double click on a data row opens the edit form.
			if (e.Button != MouseButtons.Left || htInfo.RowIndex == -1)
				return;

			_EditDocumentType();
		}

		private void _DescriptionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// The description goes through the base class's ProcessStringValueChanged with the
			// Description tag. The name instead only raises DirtyChanged and is written in
			// SaveRoutine.
			ProcessStringValueChanged(_DescriptionTextBox, DocumentsLibrary.Attributes.Description.Tag);
		}

		private void _ObjectContainerControl_SelectionChanged(object sender, System.EventArgs e)
		{
			// Обновляем состояние кнопок
			_RefeshButtonsState();
		}

		private void _NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// The name is not written here; Dirty picks up the change through DirtyName.
			RaiseDirtyChanged(EventArgs.Empty);
		}

		/// <summary>
		/// There are unsaved changes.
		/// </summary>
		public override bool Dirty
		{
			// True if the base has changes, the trimmed name differs from the baseline, or a new
			// icon was picked.
			get
			{
				//check base
				if (base.Dirty)
					return true;
				//check name
				if (DirtyName)
					return true;
				//check icon
				if (IconDirty)
					return true;
				//it's all
				return false;
			}
		}

		private bool DirtyName
		{
			get
			{
				// Before activation _InitializeName has not been loaded, so no name change is
				// reported.
				if (!Activated)
					return false;
				// The comparison is case-sensitive, but the text is trimmed first. "lib" against
				// "Lib" is dirty, while "Lib " against "Lib" is not.
				return string.Compare(NameText, _InitializeName) != 0;
			}
		}

		private string NameText
		{
			get
			{ return _NameTextBox.Text.Trim(); }
		}

		/// <summary>
		/// Saving is possible.
		/// </summary>
		public override bool CanSave
		{
			get
			{
				// Before activation the name is not checked at all.
				if (!Activated)
					return base.CanSave;
				// Validation runs only when base.CanSave is true, and it also sets or clears the
				// error icon as a side effect.
				return base.CanSave && _ValidateName();
			}
		}

		private bool _ValidateName()
		{
			//check name
			string name = NameText;
			//empty
			if (string.IsNullOrEmpty(name))
			{
				// The checks run in order, and the first failure sets its message and returns
				// false. The negative padding pulls the icon 17 pixels back over the text box.
				_ErrorProvider.SetError(_NameTextBox, Resources.EnterTheNameOfTheLibrary);
				_ErrorProvider.SetIconPadding(_NameTextBox, -17);
				return false;
			}

			if (!ScriptsHelper.IsValidName(name))
			{
				_ErrorProvider.SetError(_NameTextBox, Resources.IncorectName);
				_ErrorProvider.SetIconPadding(_NameTextBox, -17);
				return false;
			}
			//name exist
			if (ObjectHolder.Session.LibraryManager.IsLibraryExist(name, ObjectHolder.Id))
			{
				_ErrorProvider.SetError(_NameTextBox, Resources.LibraryAlreadyExists);
				_ErrorProvider.SetIconPadding(_NameTextBox, -17);
				return false;
			}

			//everything is fine
			_ErrorProvider.SetError(_NameTextBox, string.Empty);
			// An empty message removes any error icon left by an earlier failed check.
			return true;
		}

		private void _ImageButton_Click(object sender, System.EventArgs e)
		{
			// Icon clicks are ignored for a read-only library.
			if (LibraryReadOnly)
				return;

			_ChoseIcons();
		}

		private void _ChoseIcons()
		{
			// The picker receives the current button image. A null result is stored in
			// _SelectedImage as well, so SelectedImage then falls back to the button image and
			// _IconDirty keeps its value.
			_SelectedImage = ImageHelper.SelectImage(_ImageButton.Image);
			if (_SelectedImage != null)
			{
				_SetImage(_SelectedImage);
				_IconDirty = true;
			}
			// DirtyChanged is raised whether or not an image was picked.
			RaiseDirtyChanged(EventArgs.Empty);
		}

		private void _CreateButton_Click(object sender, System.EventArgs e)
		{
			_CreateDocumentType();
		}

		private void _CreateDocumentType()
		{
			// Without a form manager, nothing is created.
			if (FormManager == null)
				return;
			//find attribute
			IAttributeDescriptionHolder attrDescription = null;
			// Finds the container attribute tagged DocumentTypes; the new object is created under
			// that attribute. If none matches, the method returns.
			foreach (IAttributeDescriptionHolder adh in
				ObjectHolder.Category.ContainerAttributes)
			{
				if (adh.Tag.IsEquals(DocumentsLibrary.Attributes.DocumentTypes.Tag))
				{
					attrDescription = adh;
					break;
				}
			}
			//null
			if (attrDescription == null)
			{
				//rare
				return;
			}
			//create new object view
			IObjectHolder newObject;
			// Gives back both the window and the new object, and the method stops if either is
			// null.
			IWindowForm windowForm = FormManager.CreateNewForm(
				ObjectHolder,
				attrDescription,
				null,
				null,
				false,
				out newObject);

			//null
			if (windowForm == null || newObject == null)
				return;

			//fill out library simple way
			newObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.Library.Tag].OID = ObjectHolder.Id;
			// The new document type is linked back to this library before its window is shown.
			OID oid = newObject.Id;
			oid._base = 4;
			newObject.Id = oid;

			//show view
			windowForm.Show();
		}

		private void _EditButton_Click(object sender, System.EventArgs e)
		{
			_EditDocumentType();
		}

		private void _EditDocumentType()
		{
			// Получаем выделенный объект
			ISelectionProvider selection = _ObjectContainerControl.Selection;
			// Only the first selected row is opened. The Edit button is enabled only when exactly
			// one row is selected.
			int index = selection.GetFirstSelectedIndex();
			if (index == -1)
				return;
			// The form opens only if the object still exists and a form manager is present.
			// Reading flags are set for that OID first.
			OID selectedOid = selection.GetObjectOID(index);
			// Проверяем на существование объекта
			if (!ObjectHolder.Session.ObjectDataManager.GetExistance(selectedOid))
				return;
			if (FormManager == null)
				return;
			// Определяем информацию о открытие формы
			ObjectHolderReadingHelper.SetReadingFlags(ObjectHolder.Session, true, selectedOid);
			// Открываем форму свойств выделенного объекта
			FormManager.OpenForm(ObjectHolder, null, selectedOid, this);
		}

		private void _DeleteButton_Click(object sender, System.EventArgs e)
		{
			_DeleteDocumentType();
			// The grid is reloaded after every delete attempt, even when nothing was removed.
			_ObjectContainerControl.Reload();
		}

		private void _DeleteDocumentType()
		{
			ISelectionProvider selection = _ObjectContainerControl.Selection;
			int index = selection.GetFirstSelectedIndex();
			if (index == -1)
				return;
			// Collects every selected OID by walking GetNextSelectedIndex until it returns a
			// negative value. For example, with rows 0 and 2 selected, the walk goes 0 → 2 → stop.
			// If any selected object no longer exists, the method returns and deletes nothing.
			List<OID> selectedOids = new List<OID>();
			while (true)
			{
				OID selectedOid = selection.GetObjectOID(index);
				if (!ObjectHolder.Session.ObjectDataManager.GetExistance(selectedOid))
					return;
				selectedOids.Add(selectedOid);
				int nextIndex = selection.GetNextSelectedIndex(index);
				if (nextIndex < 0)
					break;
				index = nextIndex;
			}
			bool allDeleted;
			// The allDeleted result is not read afterward.
			DocumentTypeContainerForm.DeleteCategoriesWithLinkedObjectsAndCloseForIfNeed(ObjectHolder, 
				this.ViewSite,
				selectedOids.ToArray(),
				this.Text,
				out allDeleted);
		}

		/// <summary>
		/// Updates the enabled state of actions and buttons.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			// The buttons are refreshed along with the base actions.
			_RefeshButtonsState();
		}

		private void _RefeshButtonsState()
		{
			// Create and export need a saved, writable library, so both are disabled for a new
			// one. Edit needs exactly one selected row, and Delete needs at least one selected row
			// and a writable library.
			bool canEdit = !IsNew && !LibraryReadOnly;
			_CreateButton.Enabled = canEdit;

			IAction exportAction = _FindActionByName(ActionExportLibraryName);
			if (exportAction != null)
			{
				exportAction.Enabled = canEdit;
			}

			_EditButton.Enabled = _ObjectContainerControl.Selection.GetSelectedRowCount() == 1;
			_DeleteButton.Enabled = (_ObjectContainerControl.Selection.GetSelectedRowCount() != 0) && !LibraryReadOnly; //fix bug #91722
		}

		private IAction _FindActionByName(string name)
		{
			// Returns null when there is no action manager, so the export action is simply not
			// updated.
			if (_ActionManager == null)
				return null;

			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Reload form on save in new form.
		/// </summary>
		protected override bool ReloadFormAfterSave
		{
			get
			{
				// Always true, so the form reloads after every save.
				return true;
			}
		}

		/// <summary>
		/// Disables the document type container view after installation in the container.
		/// </summary>
		/// <param name="inplaceFormView">The installed view.</param>
		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);
			// Disables only the first DocumentTypeContainerForm view found. If there is none, it
			// does nothing.
			IInplaceFormView [] views = InplaceFormCollectionContainer.FindFormView(DocumentTypeContainerForm.UniqueName);
			if (views == null || views.Length == 0)
				return;
			views[0].Enabled = false;
		}

		/// <summary>
		/// ActionPerform
		/// </summary>
		/// <param name="actionUniqueName"></param>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
			// The export action is handled after the base class processes the action name.
			if (actionUniqueName == ActionExportLibraryName)
			{
				_ActionExportLibrary_Perform();
				return;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout. The button and icon click handlers wired here stay attached for the
		/// form's whole life, unlike the handlers added in _AdviceEvents.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryForm));
			this._ImageButton = new System.Windows.Forms.Button();
			this._NameTextBox = new System.Windows.Forms.TextBox();
			this._NameLabel = new System.Windows.Forms.Label();
			this._DocumentTypeGroupBox = new System.Windows.Forms.GroupBox();
			this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this._DeleteButton = new System.Windows.Forms.Button();
			this._EditButton = new System.Windows.Forms.Button();
			this._CreateButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this._DescriptionTextBox = new System.Windows.Forms.TextBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._DocumentTypeGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _ImageButton
			// 
			resources.ApplyResources(this._ImageButton, "_ImageButton");
			this._ImageButton.Name = "_ImageButton";
			this._ImageButton.UseVisualStyleBackColor = true;
			this._ImageButton.Click += new System.EventHandler(this._ImageButton_Click);
			// 
			// _NameTextBox
			// 
			resources.ApplyResources(this._NameTextBox, "_NameTextBox");
			this._NameTextBox.Name = "_NameTextBox";
			// 
			// _NameLabel
			// 
			resources.ApplyResources(this._NameLabel, "_NameLabel");
			this._NameLabel.Name = "_NameLabel";
			// 
			// _DocumentTypeGroupBox
			// 
			resources.ApplyResources(this._DocumentTypeGroupBox, "_DocumentTypeGroupBox");
			this._DocumentTypeGroupBox.Controls.Add(this._ObjectContainerControl);
			this._DocumentTypeGroupBox.Controls.Add(this._DeleteButton);
			this._DocumentTypeGroupBox.Controls.Add(this._EditButton);
			this._DocumentTypeGroupBox.Controls.Add(this._CreateButton);
			this._DocumentTypeGroupBox.Name = "_DocumentTypeGroupBox";
			this._DocumentTypeGroupBox.TabStop = false;
			// 
			// _ObjectContainerControl
			// 
			resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
			this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
			this._ObjectContainerControl.IsVerticalSplitterMoved = false;
			this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
			this._ObjectContainerControl.Name = "_ObjectContainerControl";
			this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			this._ObjectContainerControl.SaveSettings = false;
			this._ObjectContainerControl.ShowLinkedDocument = false;
			// 
			// _DeleteButton
			// 
			resources.ApplyResources(this._DeleteButton, "_DeleteButton");
			this._DeleteButton.Name = "_DeleteButton";
			this._DeleteButton.UseVisualStyleBackColor = true;
			this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
			// 
			// _EditButton
			// 
			resources.ApplyResources(this._EditButton, "_EditButton");
			this._EditButton.Name = "_EditButton";
			this._EditButton.UseVisualStyleBackColor = true;
			this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
			// 
			// _CreateButton
			// 
			resources.ApplyResources(this._CreateButton, "_CreateButton");
			this._CreateButton.Name = "_CreateButton";
			this._CreateButton.UseVisualStyleBackColor = true;
			this._CreateButton.Click += new System.EventHandler(this._CreateButton_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _DescriptionTextBox
			// 
			resources.ApplyResources(this._DescriptionTextBox, "_DescriptionTextBox");
			this._DescriptionTextBox.Name = "_DescriptionTextBox";
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// LibraryForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._DescriptionTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._DocumentTypeGroupBox);
			this.Controls.Add(this._ImageButton);
			this.Controls.Add(this._NameTextBox);
			this.Controls.Add(this._NameLabel);
			this.Name = "LibraryForm";
			this._DocumentTypeGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
