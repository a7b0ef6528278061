/*
 * Shows a physical person editor inside an inplace form, with a document strip above it for a
 * change reason, an information source, a document number and a document date. The constructor
 * builds a six-slot toolbar array. InstallCommands only stores the tool strip provider, and the
 * items are added in Activate and removed in Deactivate. _TakeOnEditing and _TakeOffEditing switch
 * the editor between OpenEdit and OpenView, show or collapse the strip row, and set tab stops.
 * SaveAllowed checks the document fields only when the subsystem folder's obligatory flags require
 * them. _created marks a new record that has completed one save, and from then on it is handled
 * like an existing record.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;

using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

using DS;



namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// Inherits the base properties control, so the host loads objects into it. Through
    /// ICommandsExtension the host also hands it a tool strip provider, which it uses to add its
    /// buttons.
    /// </summary>
    public class PhysicalPersonMainForm : BasePropertiesControl, ICommandsExtension
	{
        /// <summary>
        /// Set by InstallCommands and cleared by the explicit ICommandsExtension.Shutdown. While it
        /// is null, _InstallCommands and _UninstallCommands return without touching any tool strip.
        /// </summary>
        private IToolStripProvider _ToolStripProvider = null;
        /// <summary>
        /// Slots 0 and 3 are separators, 1 is Close and Select, 2 is Save and Close, 4 takes the
        /// record into editing and 5 takes it out. Items are appended to the main tool strip in
        /// this array order.
        /// </summary>
        private ToolStripItem[] _ToolStripButtons = new ToolStripItem[6];

        /// <summary>
        /// Becomes true in the first SaveCompleted. After that, a record that is still IsNew gets
        /// the change-reason rules and the editing buttons of an existing record.
        /// </summary>
        private bool _created = false;

        /// <summary>
        /// Found in InstallInContainerComplete from the History of change view. The handlers
        /// attached to these two are detached again in Shutdown.
        /// </summary>
        protected IObjectContainerInplaceForm _HistoryInplaceForm = null; 
        protected IInplaceFormView _HistoryFormView = null; 

        /// <summary>
        /// Путь к аттрибуту, в котором содержаться дети объекта - записи данного справочника
        /// </summary>
        protected string _UniqueNameAtrebute = "Records";

        /// <summary>
        /// Makes sure the SearchForm criteria are copied into a new record's editor only on its
        /// first activation.
        /// </summary>
        private bool _FirstOpen = true;
        /// <summary>
        /// Designer height of the strip row. It is kept so the row can be restored after being
        /// collapsed to zero.
        /// </summary>
        int _CurrentSizePanel;

        /// <summary>
        /// Indexes into _ToolStripButtons. The separator slots 0 and 3 are indexed by literal
        /// numbers instead.
        /// </summary>
        private int _PositionButtonCloseAndSelect   = 1;
        private int _PositionButtonSaveAndClose     = 2;
        private int _PositionButtonTakeOnEditing    = 4;
        private int _PositionButtonTakeOffEditing   = 5;


        public PhysicalPersonMainForm()
		{
            InitializeComponent();
            // The designed height is captured before the row is collapsed, so the strip starts
            // hidden until editing or creation asks for it.
            _CurrentSizePanel = (int)tableLayoutPanel1.RowStyles[0].Height;
            tableLayoutPanel1.RowStyles[0].Height = 0;


            #region Инициализация команд и кнопок
            // Each action is tied to one handler below and then turned into a tool strip button.
            // Only the buttons are kept, in the array, and the actions themselves are local.
            Dravodor.FUIS.Action _ActionTakeOnEditing = new Dravodor.FUIS.Action();
            _ActionTakeOnEditing.Name = "Change Of Information Of Physical Person";
            _ActionTakeOnEditing.Description = PhysicalPerson.Plugin.Resources.ChangeOfInformationOfPhysicalPerson;
            _ActionTakeOnEditing.Image = PhysicalPerson.Plugin.Resources.edit_small;
            _ActionTakeOnEditing.Perform += new EventHandler(_ActionTakeOnEditing_Perform);

            Dravodor.FUIS.Action _ActionTakeOffEditing = new Dravodor.FUIS.Action();
            _ActionTakeOffEditing.Name = "To Make Alterations";
            _ActionTakeOffEditing.Description = PhysicalPerson.Plugin.Resources.ToMakeAlterations;
            _ActionTakeOffEditing.Image = PhysicalPerson.Plugin.Resources.document_preferences_small;
            _ActionTakeOffEditing.Perform += new EventHandler(_ActionTakeOffEditing_Perform);

            Dravodor.FUIS.Action _ActionSaveAndClose = new Dravodor.FUIS.Action();
            _ActionSaveAndClose.Name = "Save and Close";
            _ActionSaveAndClose.Description = PhysicalPerson.Plugin.Resources.strSaveAndClose;
            _ActionSaveAndClose.Image = PhysicalPerson.Plugin.Resources.SaveAndClose;
            _ActionSaveAndClose.Perform += new EventHandler(actionSaveAndClose_Perform);

            Dravodor.FUIS.Action _ActionCloseAndSelect = new Dravodor.FUIS.Action();
            _ActionCloseAndSelect.Name = "Close and Select";
            _ActionCloseAndSelect.Description = PhysicalPerson.Plugin.Resources.strSaveAndSelect;
            _ActionCloseAndSelect.Image = PhysicalPerson.Plugin.Resources.SaveAndSelect;
            _ActionCloseAndSelect.Perform += new EventHandler(actionCloseAndSelect_Perform);
            #endregion


            // Every button starts hidden, and the take-off button is also disabled. Later
            // visibility comes from _ChangeVisibleStateCloseButton, SaveCompleted and Activate.
            _ToolStripButtons[0] = new ToolStripSeparator();
            _ToolStripButtons[_PositionButtonTakeOnEditing] = _ActionTakeOnEditing.CreateToolStripButton();
            _ToolStripButtons[_PositionButtonTakeOnEditing].Visible = false;
            _ToolStripButtons[_PositionButtonTakeOffEditing] = _ActionTakeOffEditing.CreateToolStripButton();
            _ToolStripButtons[_PositionButtonTakeOffEditing].Enabled = false;
            _ToolStripButtons[_PositionButtonTakeOffEditing].Visible = false;
            _ToolStripButtons[3] = new ToolStripSeparator();
            _ToolStripButtons[3].Visible = false;

            _ToolStripButtons[_PositionButtonSaveAndClose] = _ActionSaveAndClose.CreateToolStripButton();
            _ToolStripButtons[_PositionButtonSaveAndClose].Visible = false;
            _ToolStripButtons[_PositionButtonCloseAndSelect] = _ActionCloseAndSelect.CreateToolStripButton();
            _ToolStripButtons[_PositionButtonCloseAndSelect].Visible = false;

            // Forwarding the editor's notification lets the host see changes made in the editor
            // through this control.
            physicalPersonEditor1.DirtyChanged += new EventHandler(physicalPersonEditor1_DirtyChanged);
            // The editor starts with the picker's current value, even if the user never touches
            // the picker.
            physicalPersonEditor1.DocumentDate = dateTimePickerDocumentDate.Value;

            // The document fields stay out of the Tab order while the form is in view mode.
            _ComponetsTabStopState( false );
		}
		#region ICommandsExtension Members
		/// <summary>
		/// Installs the commands
		/// </summary>
		/// <param name="viewContext"></param>
		/// <param name="viewSite"></param>
		/// <param name="selectionContext"></param>
		/// <param name="toolStripProvider"></param>
		/// <returns></returns>
		public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
		{
            // Returning false in the directory list view means nothing is installed there. In any
            // other view the provider is only stored, and its items are added on activation.
            if (viewContext == ViewContext.DirectoryListView)
            {
                return false;
            }

            _ToolStripProvider = toolStripProvider;
            return true;
		}
        /// <summary>
        /// _InstallCommands
        /// </summary>
        private void _InstallCommands()
        {
            if (_ToolStripProvider == null)
            {
                return;
            }
 
            if (_ToolStripProvider.MainToolStrip != null)
            {
                // All six slots are added, hidden ones included, so showing a button later only
                // needs its Visible flag to change.
                for (int i = 0; i < _ToolStripButtons.Length; i++)
                {
                    _ToolStripProvider.MainToolStrip.Items.Add(_ToolStripButtons[i]);
                }
            }
        }

		/// <summary>
		/// Returns context menu commands
		/// </summary>
		/// <param name="viewContext"></param>
		/// <param name="viewSite"></param>
		/// <param name="selectionContext"></param>
		/// <param name="contextMenuItems"></param>
		/// <returns></returns>
		public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
		{
			// No context menu entries are offered. The out array is null, and false tells the
			// caller so.
			contextMenuItems = null;
			return false;
		}

		/// <summary>
		/// Updates commands
		/// </summary>
		/// <param name="viewContext"></param>
		/// <param name="viewSite"></param>
		/// <param name="selectionContext"></param>
		public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
		{
		}

		/// <summary>
		/// Shutdown commands
		/// </summary>
        void ICommandsExtension.Shutdown()
        {
            // The items are removed while the provider is still set, because _UninstallCommands
            // needs it to find the tool strip.
            _UninstallCommands();
            _ToolStripProvider = null;
        }

        /// <summary>
        /// _UninstallCommands
        /// </summary>
        private void _UninstallCommands()
        {
            // With no provider or no main tool strip, there is nothing to remove from.
            if (_ToolStripProvider == null || _ToolStripProvider.MainToolStrip == null)
            {
                return;
            }
            for (int i = 0; i < _ToolStripButtons.Length; i++)
            {
                _ToolStripProvider.MainToolStrip.Items.Remove(_ToolStripButtons[i]);
            }
        }
		#endregion

        /// <summary>
        /// Устанавливает данную форму в состояние редактирования 
        /// </summary>
        private void _TakeOnEditing()
        {
            // Both lists are refilled from their dictionaries on every entry into edit mode.
            // Clearing the items of these DropDownList boxes also drops the current selection.
            _FillComboBox(comboBoxChangeReason, Objects.ChangeReasonDictionaryOID);
            _FillComboBox(comboBoxSourceInformation, Objects.SourceInformationDictionaryOID);

            // Only one of the two editing buttons is enabled at a time, which reflects the current
            // mode.
            _ToolStripButtons[_PositionButtonTakeOnEditing].Enabled = false;
            _ToolStripButtons[_PositionButtonTakeOffEditing].Enabled = true;
            physicalPersonEditor1.EditorType = PhysicalPersonEditorType.OpenEdit;


            // Because && binds tighter than ||, the strip shows for a new, unsaved record only
            // when creation reasons are obligatory, and for an existing or already saved record
            // only when change reasons are. Example: IsNew true, _created false, IsUseCreateReason
            // false, IsUseChangeReason true. The first term is false, the second is (false ||
            // false) && true, so the row stays at zero.
            if (
                (IsNew && IsUseCreateReason) ||
                (!IsNew || _created) && IsUseChangeReason
                )
            {
                tableLayoutPanel1.RowStyles[0].Height = _CurrentSizePanel;
            }
            _ComponetsTabStopState(true);
        }

        /// <summary>
        /// _TakeOffEditing
        /// </summary>
        private void _TakeOffEditing()
        {
            // Reverses _TakeOnEditing. The strip row is collapsed whatever the obligatory flags
            // say.
            _ToolStripButtons[_PositionButtonTakeOnEditing].Enabled = true;
            _ToolStripButtons[_PositionButtonTakeOffEditing].Enabled = false;
            physicalPersonEditor1.EditorType = PhysicalPersonEditorType.OpenView;
            tableLayoutPanel1.RowStyles[0].Height = 0;

            _ComponetsTabStopState(false);
        }

        /// <summary>
        /// _ComponetsTabStopState
        /// </summary>
        /// <param name="state"></param>
        private void _ComponetsTabStopState( bool state )
        {
            // comboBoxSourceInformation is not listed here, so its tab stop is left as the
            // designer set it.
            comboBoxChangeReason.TabStop = state;
            textBoxDocumentNumber.TabStop = state;
            dateTimePickerDocumentDate.TabStop = state;
        }

        /// <summary>
        /// Заполняет комбобокс записями справочника
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="oidDictionary"></param>
        private void _FillComboBox(ComboBox comboBox, OID oidDictionary)
        {
            // The wait cursor is disposed in the outer finally, so it is restored on every exit,
            // including the early returns inside.
            SystemWaitCursor _SWC = new SystemWaitCursor();
            try
            {
                // The list is cleared first, so every early return below leaves the box empty
                // instead of holding the previous dictionary's entries.
                comboBox.Items.Clear();
                // The dictionary is opened with no extra attributes. A failure here goes to the
                // outer catch, and failures after it go to the inner catch.
                IObjectHolder _PhysicalPersonChangeReasonDictionary = ObjectHolder.Session.OpenObject(oidDictionary, new IAttributeDescriptionHolder[] { });
                try
                {
                    if (_PhysicalPersonChangeReasonDictionary == null)
                    {
                        return;
                    }
                    // The attribute named by _UniqueNameAtrebute holds the dictionary's records as
                    // children. If it is missing or does not exist, the list stays empty.
                    IObjectPropertyHolder _ObjectPropertyHolder = _PhysicalPersonChangeReasonDictionary[_UniqueNameAtrebute];
                    if (_ObjectPropertyHolder == null)
                    {
                        return;
                    }
                    if (!_ObjectPropertyHolder.Exists)
                    {
                        return;
                    }
                    IObjectContainer objectContainer = _PhysicalPersonChangeReasonDictionary[_UniqueNameAtrebute].OpenChildrenObjectsContainer();
                    try
                    {
                        if (objectContainer == null)
                        {
                            return;
                        }
                        // Set before the query runs. The returned holders stay in the combo box
                        // after the container is disposed in the finally below.
                        objectContainer.AutoDisposeQueryObjects = false;
                        IAttributeDescriptionHolder displayattr = null;
                        // The contained category's display attribute is the only fetched attribute
                        // and also the sort key, so entries appear in ascending order of their
                        // shown value. Without a display attribute, nothing is listed.
                        IAttributeDescriptionHolder _Attribute = _PhysicalPersonChangeReasonDictionary.Category[_UniqueNameAtrebute].ContainedCategory.DisplayAttribute;
                        displayattr = _Attribute;

                        if (displayattr == null)
                        {
                            return;
                        }
                        objectContainer.FetchedAttributes.Clear();
                        objectContainer.FetchedAttributes.Add(new IAttributeDescriptionHolder[] { displayattr });
                        PropertySort _PropertySort = new PropertySort();
                        _PropertySort.SetPropertyTag(displayattr.Tag);
                        objectContainer.SortOrders.Add(new SortOrder(_PropertySort, SortOrderSign.Asc));
                        IObjectHolder[] objHolders = objectContainer.QueryObjects(0, false);
                        if (objHolders == null)
                        {
                            return;
                        }
                        for (int i = 0; i < objHolders.Length; i++)
                        {
                            // Holders are added as objects. The combo box shows each one through
                            // its item text, and a later selection hands the editor that text
                            // through the TextUpdate handler.
                            comboBox.Items.Add(objHolders[i]);
                        }
                    }
                    finally
                    {
                        // The container is disposed before the dictionary object that opened it,
                        // because this finally runs before the outer one.
                        if (objectContainer != null)
                        {
                            ((IDisposable)objectContainer).Dispose();
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Errors are shown in a dialog captioned with the form's Text and are not
                    // rethrown, so the list keeps whatever items were added before the failure.
                    ExceptionForm.ShowException(exc, Text);
                }
                finally
                {
                    if (_PhysicalPersonChangeReasonDictionary != null)
                    {
                        ((IDisposable)_PhysicalPersonChangeReasonDictionary).Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionForm.ShowException(exc, Text);
            }
            finally
            {
                _SWC.Dispose();
            }
        }

		/// <summary>
		/// Скрывает системные формы
		/// </summary>
		private void _HideSystemForms()
		{
            IInplaceFormView _IInplaceFormView = null;
			// Views are found by their names. The base properties view is looked up as a single
			// view, while for attached files only the first match is disabled.
			_IInplaceFormView = InplaceFormCollectionContainer.GetFormView( "Object base properties form" );
            if (_IInplaceFormView != null)
            {
                _IInplaceFormView.Enabled = false;
            }

            IInplaceFormView[] _FindFormView = InplaceFormCollectionContainer.FindFormView("Attached files");
            // If no attached files view exists, only the base properties view has been disabled.
            if (_FindFormView == null || _FindFormView.Length == 0)
            {
                return;
            }
            _IInplaceFormView = _FindFormView[0];
            if (_IInplaceFormView != null)
            {
                _IInplaceFormView.Enabled = false;
            }
		}

        /// <summary>
        /// Return true if status is OK
        /// </summary>
        /// <returns></returns>
        private bool _UpdateStatusDateTimePickerDocumentDate()
        {
            // An unchecked picker counts as no date given. The negative padding draws the error
            // icon over the control's edge instead of beside it.
            if (dateTimePickerDocumentDate.Checked == false)
            {
                errorProvider1.SetIconPadding(dateTimePickerDocumentDate, -34);
                errorProvider1.SetError(dateTimePickerDocumentDate, Resources.EnterTheDateOfDocument);
                return false;
            }
            else
            {
                // Setting an empty string removes the icon, so a corrected field clears its mark
                // on the next check.
                errorProvider1.SetError(dateTimePickerDocumentDate, String.Empty);
                return true;
            }
        }

        /// <summary>
        /// Return true if status is OK
        /// </summary>
        /// <returns></returns>
        private bool _UpdateStatusTextBoxDocumentNumber()
        {
            // Only an exactly empty string fails. Text made only of spaces counts as a document
            // number.
            if (textBoxDocumentNumber.Text == "")
            {
                errorProvider1.SetIconPadding(textBoxDocumentNumber, -17);
                errorProvider1.SetError(textBoxDocumentNumber, Resources.EnterTheNumberOfDocument);
                return false;
            }
            else
            {
                errorProvider1.SetError(textBoxDocumentNumber, String.Empty);
                return true;
            }
        }

        /// <summary>
        /// Return true if status is OK
        /// </summary>
        /// <returns></returns>
        private bool _UpdateStatusComboBoxChangeReason()
        {
            // Because the box uses DropDownList style, its text stays empty until an item is
            // chosen, so this check means a reason was picked.
            if (comboBoxChangeReason.Text == "")
            {
                errorProvider1.SetIconPadding(comboBoxChangeReason, -34);
                errorProvider1.SetError(comboBoxChangeReason, Resources.EnterReasonOfChanges);
                return false;
            }
            else
            {
                errorProvider1.SetError(comboBoxChangeReason, String.Empty);
                return true;
            }
        }

        /// <summary>
        /// Return true if status is OK
        /// </summary>
        /// <returns></returns>
        private bool _UpdateStatusComboBoxSourceInformation()
        {
            if (comboBoxSourceInformation.Text == "")
            {
                errorProvider1.SetIconPadding(comboBoxSourceInformation, -34);
                errorProvider1.SetError(comboBoxSourceInformation, Resources.EnterSourceInformation);
                return false;
            }
            else
            {
                errorProvider1.SetError(comboBoxSourceInformation, String.Empty);
                return true;
            }
        }

        /// <summary>
        /// historyInplaceForm_BeforeLoadObjectContainerColumns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void historyInplaceForm_BeforeLoadObjectContainerColumns(object sender, CancelEventArgs e)
        {
            // Without a loaded object, the default columns are left to load. Otherwise the default
            // load is cancelled and the columns are built below.
            if (ObjectHolder == null)
            {
                return;
            }
            e.Cancel = true;
            ICategoryDescriptionHolder objectContainerCategory = ObjectHolder[PropertyTags.HistoryOfChange].Attribute.ViewCategory;
            // Both lookups take element [0] directly, so each category name must return at least
            // one result. Only the second lookup is checked for null further down.
            ICategoryDescriptionHolder documentCategory = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Document" })[0];
            ICategoryDescriptionHolder physicalPersonHistoryCategory = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Physical person subsystem.History.Unique name" })[0];
            // The existing columns are cleared first, so repeated loads do not add duplicate
            // columns.
            _HistoryInplaceForm.ObjectContainerView.Columns.Clear();
            // A history attribute becomes a column only if its tag is in neither the document
            // category nor the history unique-name category. For example, an attribute whose tag
            // is in the document category is skipped even if it is in no other.
            for (int i = 0; i < objectContainerCategory.Attributes.Length; i++)
            {
                if (documentCategory[objectContainerCategory.Attributes[i].Tag] == null)
                {
                    // When the history category is null, only the document filter decides.
                    if (physicalPersonHistoryCategory == null || physicalPersonHistoryCategory[objectContainerCategory.Attributes[i].Tag] == null)
                    {
                        _HistoryInplaceForm.ObjectContainerView.Columns.Add(objectContainerCategory.Attributes[i]);
                    }
                }
            }
        }

        /// <summary>
        /// _CheckValueInDictionaryIfNeedCreatHim
        /// </summary>
        private void _CheckValueInDictionaryIfNeedCreatHim(ComboBox component, PhysicalPersonDictionary physicalPersonDictionary)
        {
            // Empty text is never looked up, so it clears any not-found mark. errorProvider2 is
            // separate from errorProvider1, which lets a not-found mark and a required-field mark
            // appear on the same control at once.
            bool valueInDictionaryNOTexist = false;
            if (component.Text != "")
            {
                // The editor decides whether the text matches a record of the given dictionary.
                valueInDictionaryNOTexist = !physicalPersonEditor1.CheckValueInDictionary(component.Text, physicalPersonDictionary);
            }                
            if (valueInDictionaryNOTexist)
            {
                errorProvider2.SetIconPadding(component, -34);
                errorProvider2.SetError(component, Resources.RecordNotFind);
            }
            else
            {
                errorProvider2.SetError(component, String.Empty);
            }
        }

        #region Overridden members from BasePropertiesControl
        /// <summary>
        /// MessageBoxCaption
        /// </summary>
		protected override string MessageBoxCaption
		{
			get { return PhysicalPerson.Plugin.Resources.PhysicalPerson; }
		}

        /// <summary>
        /// InitNewObject
        /// </summary>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			// System forms are disabled before the editor and then the base class receive the new
			// object.
			_HideSystemForms();
			physicalPersonEditor1.InitNewObject(newObject, contextContainerAttribute, objectSite);
			base.InitNewObject(newObject, contextContainerAttribute, objectSite);
		}

        /// <summary>
        /// LoadObject
        /// </summary>
        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			// Same order as InitNewObject: hide the system forms, load the editor, then the base.
			_HideSystemForms();
            physicalPersonEditor1.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
		}

        /// <summary>
        /// FormUniqueName
        /// </summary>
        protected override string FormUniqueName
        {
            get { return PhysicalPersonMainFormInfo.UniqueName; }
        }

        /// <summary>
        /// FormIcon
        /// </summary>
        public override Icon FormIcon
        {
            get { return Resources.person; }
            set
            {
                base.FormIcon = value;
            }
        }

        /// <summary>
        /// Dirty
        /// </summary>
        public override bool Dirty
		{
			get
			{
                // The dirty state comes from the editor alone. The strip fields reach it only
                // through the editor properties their handlers set.
                return physicalPersonEditor1.Dirty;
			}
		}

        /// <summary>
        /// SaveAllowed
        /// </summary>
        protected override bool SaveAllowed
        {
            get 
            {
                // When the control is not activated, the document fields are not checked and
                // saving is allowed.
                if (Activated == false)
                {
                    return true;
                }
                // The editor's own check comes first. If it fails, the strip fields are not marked
                // at all.
                if (physicalPersonEditor1.CanSave == false)
                {
                    return false;
                }

                bool AllowSave = true;

                // Make check - if require input ChangeReason or not
                if (IsNew == true && IsUseCreateReason == false)
                {
                    return AllowSave;
                }

                // An existing or already saved record skips the strip when change reasons are not
                // obligatory. Every other case reaches the four checks.
                if (IsNew == false || _created == true)
                {
                    if (IsUseChangeReason == false)
                    {
                        return AllowSave;
                    }
                }

                // &= is used instead of && so every check runs and every empty field gets its
                // icon. Example: an empty reason and an empty number with the other two filled
                // give false, with both fields marked.
                AllowSave = _UpdateStatusComboBoxChangeReason();
                AllowSave &= _UpdateStatusComboBoxSourceInformation();
                AllowSave &= _UpdateStatusTextBoxDocumentNumber();
                AllowSave &= _UpdateStatusDateTimePickerDocumentDate();

                return AllowSave;
            }
        }

        /// <summary>
        /// SaveRoutine
        /// </summary>
        protected override void SaveRoutine()
        {
            // After the first save of a new record, the reason text is cleared, the form drops to
            // view mode, and the tool strip items are added again.
            physicalPersonEditor1.Save();
            if (IsNew == true)
            {
                comboBoxChangeReason.Text = String.Empty;
                _TakeOffEditing();
                _InstallCommands();
            }
        }

        /// <summary>
        /// SaveCompleted
        /// </summary>
        public override void SaveCompleted()
        {
            // The base class finishes first, then the editor.
            base.SaveCompleted();
            physicalPersonEditor1.SaveCompleted();
            // This runs only on the first completed save. Close and Select visibility is
            // recomputed, _created is set, and the editing buttons with their separator become
            // visible.
            if (_created == false)
            {

                _ChangeVisibleStateCloseAndSelectButton();
                _created = true;
                // Установим видимость кнопок на панели в судоперации
                _ToolStripButtons[3].Visible = true;
                _ToolStripButtons[_PositionButtonTakeOnEditing].Visible = true;
                _ToolStripButtons[_PositionButtonTakeOffEditing].Visible = true;
            }

            // The saved reason is checked against its dictionary again, so a not-found mark is
            // shown or cleared to match.
            _CheckValueInDictionaryIfNeedCreatHim(comboBoxChangeReason, PhysicalPersonDictionary.ChangeReason);
        }

        /// <summary>
        /// Activate
        /// </summary>
        public override void Activate()
        {
            // A new record gets tab stops and both filled lists at once. The strip row is only
            // shown when creation reasons are obligatory. The editor mode is not switched here.
            if (IsNew == true)
            {
                if (IsUseCreateReason == true)
                {
                    tableLayoutPanel1.RowStyles[0].Height = _CurrentSizePanel;
                }
                _ComponetsTabStopState(true);

                _FillComboBox(comboBoxChangeReason, Objects.ChangeReasonDictionaryOID);
                _FillComboBox(comboBoxSourceInformation, Objects.SourceInformationDictionaryOID);
            }

            // Items are added on each activation and removed again in Deactivate.
            _InstallCommands();
            // Existing records, and new ones that have been saved once, get the editing buttons. A
            // new unsaved record keeps them hidden.
            if (!IsNew || _created)
            {
                // Установим видимость кнопок на панели в судоперации
                _ToolStripButtons[3].Visible = true;
                _ToolStripButtons[_PositionButtonTakeOnEditing].Visible = true;
                _ToolStripButtons[_PositionButtonTakeOffEditing].Visible = true;
            }
			base.Activate();
            physicalPersonEditor1.Activate();
            // The search form's criteria are copied into a new record only once. Later activations
            // keep whatever the user has typed since.
            if (IsNew == true && _FirstOpen == true)
            {
                if (SearchForm != null)
                {
                    // Trim is called on each value, so every one of these SearchForm fields must
                    // be non-null.
                    physicalPersonEditor1.FirstName = SearchForm.FirstName.Trim();
                    physicalPersonEditor1.LastName = SearchForm.LastName.Trim();
                    physicalPersonEditor1.MiddleName = SearchForm.MiddleName.Trim();
                    physicalPersonEditor1.Street = SearchForm.Street.Trim();
                    physicalPersonEditor1.House = SearchForm.House.Trim();
                }

                _FirstOpen = false;
            }
		}

        /// <summary>
        /// Deactivate
        /// </summary>
        public override void Deactivate()
        {
            // Removing the items on deactivation keeps them off the shared main tool strip while
            // another form is active.
            base.Deactivate();
            physicalPersonEditor1.Deactivate();
            _UninstallCommands();
        }

        /// <summary>
        /// InstallInContainerComplete
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
            physicalPersonEditor1.InstallInContainerComplete(inplaceFormView);
            // Close and Select and Save and Close depend on the surrounding windows, which are
            // known only once the form is installed, so their visibility is set here.
            _ChangeVisibleStateCloseButton();

			#region Переопределениям показа формы Истории изменений
            // The rest makes the History of change view read-only. Its append, create,
            // delete-reference and open actions are hidden, and its columns come from
            // historyInplaceForm_BeforeLoadObjectContainerColumns.
            IInplaceFormView[] _FindFormView = InplaceFormCollectionContainer.FindFormView( "History of change" );
            if( _FindFormView == null || _FindFormView.Length == 0 )
            {
                return;
            }
            _HistoryFormView = _FindFormView[0];
            if (_HistoryFormView == null)
            {
                return; 
            }
            // The view's form must implement IObjectContainerInplaceForm, because the result is
            // used below without a null check.
            _HistoryInplaceForm = _HistoryFormView.InplaceForm as IObjectContainerInplaceForm;
            IAction _Pastereferences = _HistoryInplaceForm.ActionManager.FindAction(InplaceForm.Actions.AppendReferences);
            if (_Pastereferences != null)
            {
                _Pastereferences.Visible = false;
            }
            IAction _CreateObject = _HistoryInplaceForm.ActionManager.FindAction(InplaceForm.Actions.CreateObject);
            if (_CreateObject != null)
            {
                _CreateObject.Visible = false;
            }

            IAction _DeleteLink = _HistoryInplaceForm.ActionManager.FindAction(InplaceForm.Actions.DeleteObjectsReferences);
            if (_DeleteLink != null)
            {
                _DeleteLink.Visible = false;
            }
            IAction _OpenObject = _HistoryInplaceForm.ActionManager.FindAction(InplaceForm.Actions.OpenObjects);
            if (_OpenObject != null)
            {
                _OpenObject.Visible = false;
            }

            _HistoryInplaceForm.BeforeLoadObjectContainerColumns += new CancelEventHandler(historyInplaceForm_BeforeLoadObjectContainerColumns);

            // Blocking the opening of records is attached only while the history view is active,
            // through these two handlers.
            _HistoryFormView.OnInplaceFormActivated += new InplaceFormActivationChanged(historyFormView_OnInplaceFormActivated);
            _HistoryFormView.OnInplaceFormDeactivated += new InplaceFormActivationChanged(historyFormView_OnInplaceFormDeactivated);
			#endregion
		}

        /// <summary>
        /// _ChangeVisibleStateCloseButton
        /// </summary>
        private void _ChangeVisibleStateCloseButton()
        {
            // Both helpers set separator slot 0, and the second call wins. Example: a search view
            // with no default window shows Close and Select but leaves slot 0 hidden.
            _ChangeVisibleStateCloseAndSelectButton();
            _ChangeVisibleStateSaveAndCloseButton();
        }

        /// <summary>
        /// _ChangeVisibleStateCloseAndSelectButton
        /// </summary>
        private void _ChangeVisibleStateCloseAndSelectButton()
        {
            // Close and Select is offered only when a search form can be found in the parent
            // window.
            if (SearchInplaceFormView == null )
            {
                _ToolStripButtons[_PositionButtonCloseAndSelect].Visible = false;
                _ToolStripButtons[0].Visible = false;
                return;
            }
            _ToolStripButtons[_PositionButtonCloseAndSelect].Visible = true;
            _ToolStripButtons[0].Visible = true;
        }

        /// <summary>
        /// _ChangeVisibleStateSaveAndCloseButton
        /// </summary>
        private void _ChangeVisibleStateSaveAndCloseButton()
        {
            // Save and Close is offered only when this form sits in a default window that it can
            // shut down.
            if (DefaultWindowForm == null )
            {
                _ToolStripButtons[0].Visible = false;
                _ToolStripButtons[_PositionButtonSaveAndClose].Visible = false;
                return;
            }
            _ToolStripButtons[_PositionButtonSaveAndClose].Visible = true;
            _ToolStripButtons[0].Visible = true;
        }
        /// <summary>
        /// DeleteAllowed
        /// </summary>
        public override bool DeleteAllowed
        {
            get
            {
                // Deleting is never allowed from this form.
                return false;
            }
        }

        /// <summary>
        /// SaveChangesQuestion
        /// </summary>
        protected override string SaveChangesQuestion
        {
            get
            {
                // A new record gets its own confirmation text, and an existing one uses the base
                // question.
                if (IsNew == true)
                {
                    return PhysicalPerson.Plugin.Resources.CreateThisRecordPhysicalPerson;
                }
                else
                {
                    return base.SaveChangesQuestion;
                }
            }
        }
        #endregion

        #region Shutdown

        /// <summary>
        /// Shutdown
        /// </summary>
        public override void Shutdown()
        {
            // Leaving edit mode first collapses the strip and sets the editor back to view mode.
            if (physicalPersonEditor1.EditorType == PhysicalPersonEditorType.OpenEdit)
            {
                _TakeOffEditing();
            }

            if (_HistoryInplaceForm != null)
            {
                // A new delegate removes the earlier one because delegates to the same method on
                // the same instance compare equal.
                _HistoryInplaceForm.BeforeLoadObjectContainerColumns -= new CancelEventHandler(historyInplaceForm_BeforeLoadObjectContainerColumns);
            }
            if( _HistoryFormView != null )
            {
                _HistoryFormView.OnInplaceFormActivated -= new InplaceFormActivationChanged(historyFormView_OnInplaceFormActivated);
                _HistoryFormView.OnInplaceFormDeactivated -= new InplaceFormActivationChanged(historyFormView_OnInplaceFormDeactivated);
            }

        }
        #endregion

        #region Properties


        /// <summary>
        /// Обязательно ли указание причины изменения при редактировании
        /// </summary>
        public bool IsUseChangeReason
        {
            get
            {
                // The flag is read from the subsystem folder on every access, so each use of
                // IsUseChangeReason queries the session again.
                IPropertyValueHolder[][] _Properties = ObjectHolder.Session.GetObjectsProperties(new OID[] { Objects.PhysicalPersonSubsystemFolderOID }, new TPropertyTag[] { PropertyTags.ObligatoryFieldsForEditing });
                // The value counts only when the property exists and its discriminator is 11. A
                // null result array, a null entry or a missing property reads as false.
                if (_Properties != null && _Properties[0] != null && _Properties[0][0] != null && _Properties[0][0].Exists)
                {
                    if (_Properties[0][0].Property.Discriminator == 11)
                    {
                        return _Properties[0][0].Property.GetbVal();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Обязательно ли указание причины изменения при создании
        /// </summary>
        public bool IsUseCreateReason
        {
            get
            {
                // Same lookup as IsUseChangeReason, but with the creation tag.
                IPropertyValueHolder[][] _Properties = ObjectHolder.Session.GetObjectsProperties(new OID[] { Objects.PhysicalPersonSubsystemFolderOID }, new TPropertyTag[] { PropertyTags.ObligatoryFieldsForСreation });
                if (_Properties != null && _Properties[0] != null && _Properties[0][0] != null && _Properties[0][0].Exists)
                {
                    if (_Properties[0][0].Property.Discriminator == 11)
                    {
                        return _Properties[0][0].Property.GetbVal();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The search form is looked for two windows up: the window holding this form, then that
        /// window's parent.
        /// </summary>
        private IInplaceFormView SearchInplaceFormView
        {
            get
            {
                if (ParentDefaultWindowForm == null)
                {
                    return null;
                }

                IInplaceFormCollectionContainer _IInplaceFormCollectionContainer = ParentDefaultWindowForm.InplaceFormCollectionContainer;
                if (_IInplaceFormCollectionContainer == null)
                {
                    return null;
                }
                IInplaceFormView[] _FindFormView = _IInplaceFormCollectionContainer.FindFormView(SearchFormInfo.UniqueName);
                // Null unless exactly one view matches, so two or more search views count as none.
                if(_FindFormView == null || _FindFormView.Length != 1)
                {
                    return null;
                }
                return _FindFormView[0];
            }
        }

        /// <summary>
        /// Null when the view is missing or holds another form type. Each access repeats the whole
        /// lookup.
        /// </summary>
        private SearchForm SearchForm
        {
            get
            {
                if (SearchInplaceFormView == null)
                {
                    return null;
                }
                return SearchInplaceFormView.InplaceForm as SearchForm;
            }
        }

        /// <summary>
        /// DefaultWindowForm
        /// </summary>
        public IDefaultWindowForm DefaultWindowForm
        {
            // The window holding this form: the container's ParentForm when the container is an
            // IForm2, otherwise null.
            get
            {
                if (InplaceFormCollectionContainer is Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm2 == false)
                { 
                    return null; 
                }
                if ((InplaceFormCollectionContainer as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm2).ParentForm == null)
                {
                    return null;
                }
                return (InplaceFormCollectionContainer as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm2).ParentForm as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDefaultWindowForm;
            }
        }

        /// <summary>
        /// ParentDefaultWindowForm
        /// </summary>
        public IDefaultWindowForm ParentDefaultWindowForm
        {
            // One level further up: the parent of the window holding this form, or null when that
            // window is not an IForm2.
            get
            {
                if (DefaultWindowForm == null)
                {
                    return null;
                }
                if (DefaultWindowForm is IForm2 == false)
                {
                    return null;
                }
                return (DefaultWindowForm as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm2).ParentForm as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDefaultWindowForm;
            }
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// historyFormView_OnInplaceFormDeactivated
        /// </summary>
        private void historyFormView_OnInplaceFormDeactivated()
        {
            // Mirrors the activation handler, so the opening of history records is blocked only
            // while that view is active.
            _HistoryInplaceForm.BeforeOpenSelectedObjects -= new System.ComponentModel.CancelEventHandler(historyInplaceForm_BeforeOpenSelectedObjects);
        }

        /// <summary>
        /// historyFormView_OnInplaceFormActivated
        /// </summary>
        private void historyFormView_OnInplaceFormActivated()
        {
            _HistoryInplaceForm.BeforeOpenSelectedObjects += new System.ComponentModel.CancelEventHandler(historyInplaceForm_BeforeOpenSelectedObjects);
        }

        /// <summary>
        /// historyInplaceForm_BeforeOpenSelectedObjects
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void historyInplaceForm_BeforeOpenSelectedObjects(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops history records from being opened from the list.
            e.Cancel = true;
        }

        /// <summary>
        /// physicalPersonEditor1_DirtyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void physicalPersonEditor1_DirtyChanged(object sender, EventArgs e)
        {
            // The event is raised again through the base class, so listeners on this control see
            // the editor's dirty changes.
            RaiseDirtyChanged(e);
        }

        /// <summary>
        /// actionCloseAndSelect_Perform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actionCloseAndSelect_Perform(object sender, EventArgs e)
        {
            // Each missing piece ends the action early: the search view, the editor's save check,
            // the selection provider, the search form or the window.
            if (SearchInplaceFormView == null)
            {
                return;
            }
            if (physicalPersonEditor1.CanSave == false)
            {
                return;
            }
            
            // The search view is activated and given this object's id as its selection before the
            // window is asked to close, so the selection stays set even if closing is refused.
            SearchInplaceFormView.Activate();
            ISelectionProvider selProv = SearchInplaceFormView.InplaceForm as ISelectionProvider;
            if (selProv == null)
            {
                return;
            }
            selProv.SetSelection(new OID[] { ObjectHolder.Id });

            if (SearchForm == null)
            {
                return;
            }


            if (DefaultWindowForm == null)
            {
                return;
            }

            if (DefaultWindowForm != null)
            {
                // Closing goes ahead only on AllowShutdown, and any other status keeps the window
                // open.
                if (DefaultWindowForm.QueryShutdown(ShutdownMode.CanClose) != ShutdownStatus.AllowShutdown)
                {
                    return; 
                }
            }

            // A new record that has not completed a save neither closes the window nor raises the
            // choice event.
            if (IsNew == true && _created == false)
            {
                return;
            }

            // The window is shut down before the search form raises its selection event.
            DefaultWindowForm.Shutdown();
            SearchForm.RasiseSelectedObjectsChoosed();
        }

        /// <summary>
        /// actionSaveAndClose_Perform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void actionSaveAndClose_Perform(object sender, EventArgs e)
        {
            if (physicalPersonEditor1.CanSave == false)
            {
                return;
            }
            if( DefaultWindowForm != null )
            {
                // Any status other than Cancel proceeds here, while Close and Select needs
                // AllowShutdown.
                if (DefaultWindowForm.QueryShutdown(ShutdownMode.CanClose) != ShutdownStatus.Cancel)
                {
                    DefaultWindowForm.Shutdown();
                }
            }
        }

        /// <summary>
        /// _ActionTakeOnEditing_Perform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _ActionTakeOnEditing_Perform(object sender, EventArgs e)
        {
            SystemWaitCursor _SWC = new SystemWaitCursor();
            try
            {
                // The wait cursor covers the reload of both dictionaries that _TakeOnEditing
                // performs.
                _TakeOnEditing();
            }
            finally
            {
                _SWC.Dispose();
            }
        }

        /// <summary>
        /// _ActionTakeOffEditing_Perform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _ActionTakeOffEditing_Perform(object sender, EventArgs e)
        {
            SystemWaitCursor _SWC = new SystemWaitCursor();
            try
            {
                // A dirty record leaves edit mode only when SaveObject returns Ok. Otherwise the
                // mode is left as it is here.
                if (Dirty)
                {
                    // Example: with Dirty true and SaveObject returning anything but Ok, the
                    // editor stays in OpenEdit and the strip stays visible.
                    if (ObjectSite.SaveObject() == ActionStatus.Ok)
                    {
                        _TakeOffEditing();
                    }
                }
                else
                {
                    _TakeOffEditing();
                }
            }
            finally
            {
                _SWC.Dispose();
            }

        }

        /// <summary>
        /// textBoxDocumentNumber_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxDocumentNumber_TextChanged(object sender, EventArgs e)
        {
            // Every change pushes the number into the editor and refreshes its error icon at once.
            physicalPersonEditor1.DocumentNumber = textBoxDocumentNumber.Text;
            _UpdateStatusTextBoxDocumentNumber();
        }

        /// <summary>
        /// dateTimePickerDocumentDate_ValueChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateTimePickerDocumentDate_ValueChanged(object sender, EventArgs e)
        {
            // The date is pushed on every change. Unchecking the picker is not handled here, so
            // the date's validity is judged by _UpdateStatusDateTimePickerDocumentDate.
            physicalPersonEditor1.DocumentDate = dateTimePickerDocumentDate.Value;
            _UpdateStatusDateTimePickerDocumentDate();
        }

        /// <summary>
        /// comboBoxChangeReason_TextUpdate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxChangeReason_TextUpdate(object sender, EventArgs e)
        {
            // This handler is wired to both SelectedIndexChanged and TextUpdate, so picking an
            // item from the list also updates the editor.
            physicalPersonEditor1.ChangeReason = comboBoxChangeReason.Text;
            _UpdateStatusComboBoxChangeReason();
        }

        /// <summary>
        /// comboBoxChangeReason_Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxChangeReason_Leave(object sender, EventArgs e)
        {
            // The dictionary check runs when focus leaves the box, not on each change.
            _CheckValueInDictionaryIfNeedCreatHim(comboBoxChangeReason, PhysicalPersonDictionary.ChangeReason);
        }

        /// <summary>
        /// comboBoxSourceInformation_TextUpdate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxSourceInformation_TextUpdate(object sender, EventArgs e)
        {
            physicalPersonEditor1.SourceInformation = comboBoxSourceInformation.Text;
            _UpdateStatusComboBoxSourceInformation();
        }

        /// <summary>
        /// comboBoxSourceInformation_Leave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxSourceInformation_Leave(object sender, EventArgs e)
        {
            _CheckValueInDictionaryIfNeedCreatHim(comboBoxSourceInformation, PhysicalPersonDictionary.SourceInformation);
        }
        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns both error providers, so disposing it releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Row 0 of tableLayoutPanel1 holds the document strip and row 1 the editor. Both combo
        /// boxes use DropDownList style, and the date picker shows the check box that
        /// _UpdateStatusDateTimePickerDocumentDate reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhysicalPersonMainForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.physicalPersonEditor1 = new Dravodor.JalmeZo.PhysicalPerson.Plugin.PhysicalPersonEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDocumentNumber = new System.Windows.Forms.TextBox();
            this.comboBoxChangeReason = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.comboBoxSourceInformation = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerDocumentDate = new System.Windows.Forms.DateTimePicker();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.physicalPersonEditor1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // physicalPersonEditor1
            // 
            resources.ApplyResources(this.physicalPersonEditor1, "physicalPersonEditor1");
            this.physicalPersonEditor1.ChangeReason = "";
            this.physicalPersonEditor1.DocumentDate = new System.DateTime(((long)(0)));
            this.physicalPersonEditor1.DocumentNumber = "";
            this.physicalPersonEditor1.EditorType = Dravodor.JalmeZo.PhysicalPerson.Plugin.PhysicalPersonEditorType.OpenView;
            this.physicalPersonEditor1.FormIcon = null;
            this.physicalPersonEditor1.Name = "physicalPersonEditor1";
            this.physicalPersonEditor1.SourceInformation = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.textBoxDocumentNumber);
            this.panel2.Controls.Add(this.comboBoxChangeReason);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxDocumentNumber
            // 
            resources.ApplyResources(this.textBoxDocumentNumber, "textBoxDocumentNumber");
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.TextChanged += new System.EventHandler(this.textBoxDocumentNumber_TextChanged);
            // 
            // comboBoxChangeReason
            // 
            resources.ApplyResources(this.comboBoxChangeReason, "comboBoxChangeReason");
            this.comboBoxChangeReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChangeReason.FormattingEnabled = true;
            this.comboBoxChangeReason.Items.AddRange(new object[] {
            resources.GetString("comboBoxChangeReason.Items"),
            resources.GetString("comboBoxChangeReason.Items1"),
            resources.GetString("comboBoxChangeReason.Items2")});
            this.comboBoxChangeReason.Name = "comboBoxChangeReason";
            this.comboBoxChangeReason.Leave += new System.EventHandler(this.comboBoxChangeReason_Leave);
            this.comboBoxChangeReason.SelectedIndexChanged += new System.EventHandler(this.comboBoxChangeReason_TextUpdate);
            this.comboBoxChangeReason.TextUpdate += new System.EventHandler(this.comboBoxChangeReason_TextUpdate);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.comboBoxSourceInformation);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.dateTimePickerDocumentDate);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // comboBoxSourceInformation
            // 
            resources.ApplyResources(this.comboBoxSourceInformation, "comboBoxSourceInformation");
            this.comboBoxSourceInformation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSourceInformation.FormattingEnabled = true;
            this.comboBoxSourceInformation.Name = "comboBoxSourceInformation";
            this.comboBoxSourceInformation.Leave += new System.EventHandler(this.comboBoxSourceInformation_Leave);
            this.comboBoxSourceInformation.SelectedIndexChanged += new System.EventHandler(this.comboBoxSourceInformation_TextUpdate);
            this.comboBoxSourceInformation.TextUpdate += new System.EventHandler(this.comboBoxSourceInformation_TextUpdate);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dateTimePickerDocumentDate
            // 
            resources.ApplyResources(this.dateTimePickerDocumentDate, "dateTimePickerDocumentDate");
            this.dateTimePickerDocumentDate.Name = "dateTimePickerDocumentDate";
            this.dateTimePickerDocumentDate.ShowCheckBox = true;
            this.dateTimePickerDocumentDate.ValueChanged += new System.EventHandler(this.dateTimePickerDocumentDate_ValueChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            resources.ApplyResources(this.errorProvider2, "errorProvider2");
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PhysicalPersonMainForm";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Dravodor.JalmeZo.PhysicalPerson.Plugin.PhysicalPersonEditor physicalPersonEditor1;
        /// <summary>
        /// Marks empty required fields in the strip.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// Marks values that were not found in their dictionary.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Its designer items are replaced whenever _FillComboBox loads the change reason
        /// dictionary.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxChangeReason;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxDocumentNumber;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerDocumentDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxSourceInformation;
        private System.Windows.Forms.Label label4;
		#endregion
	}
}
