/*
 * Lets the user edit a route point that references a copy of a document: its executor, and either
 * a folder picked from the catalog or a folder typed by name, plus where the executor is searched
 * (the department or the folder). On activation the stored properties of ObjectHolder are loaded
 * into the controls, and each loaded value is kept as a baseline. Change handlers then report
 * every edit against its baseline through ProcessValueChanged, ProcessValueDeleted or
 * ProcessObjectReferenceValueChanged and re-validate the form. SaveCompleted moves the baselines
 * to the saved values, and Shutdown detaches the handlers.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.CopyReferencePoint
{
    using System;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
    using Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm;

    using EDMS_Routes_CopyReferencePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_CopyReferencePoint;
    using String = System.String;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
    using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

    /// <summary>
    /// Ссылка задачи на копию документа.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class CopyReferenceForm : RoutePointControl
    {
        #region Construction and destruction

        /// <summary>
        /// Инициализация нового экземпляра <see cref="CopyReferenceForm"/>.
        /// </summary>
        public CopyReferenceForm()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Forms overrides

        /// <summary>
        /// Активация.
        /// </summary>
        protected override
            void ActivateRoutine()
        {
            // Values must be loaded before validation and enabling, because both read the control
            // values and the folder radio state that loading sets.
            this._LoadControlsValues();
            this._ValidateForm(false);
            this._UpdateControlEnable();
            base.ActivateRoutine();
        }
        /// <summary>
        /// Fills the controls from ObjectHolder and records each loaded value as the baseline that
        /// later change reports compare against.
        /// </summary>
        private void _LoadControlsValues()
        {
            // Attributes and FormManager are bound to the reference editors before any value is
            // assigned to them.
            this._InitializeControls();
            if (this.IsNew)
            {
                // For a new object the handlers are attached before the values are assigned, so
                // the assignments below reach the change handlers and are reported. For an
                // existing object they are attached only after loading, so loading is not reported
                // as an edit.
                this._AdviseOnValueChangedEvents();
            }
            // Исполнитель
            {
                // The baseline is reset first so that a missing executor property leaves it
                // Unspecified, not a value from an earlier activation.
                this._ExecutorInitialValueOID = OID.Unspecified;
                IObjectPropertyHolder executor = this.ObjectHolder[RoutePoint.Attributes.Executor.Tag];
                if (executor != null && executor.Exists)
                {
                    this._Executor.Value = this._ExecutorInitialValueOID = executor.OID;
                }
                else
                {
                    this._Executor.Value = null;
                }
            }
            // Папка
            {
                this._FolderInitialValueOID = OID.Unspecified;
                IObjectPropertyHolder folder = this.ObjectHolder[EDMS_Routes_CopyReferencePoint.Folder];
                if (folder != null && folder.Exists)
                {
                    this._Folder.Value = this._FolderInitialValueOID = folder.OID;
                    // A stored folder reference selects catalog mode. If a folder name is also
                    // stored, the block below switches to name mode, so name mode wins.
                    this._FolderRadioButton.Checked = true;
                }
                else
                {
                    this._Folder.Value = null;
                }
            }
            // Имя папки.
            {
                this._FolderNameInitialValue = null;
                string folderName = null;
                IObjectPropertyHolder ph = this.ObjectHolder[EDMS_Routes_CopyReferencePoint.FolderName];
                if (ph != null && ph.Exists)
                {
                    folderName = ph.StringValue;
                }
                // A name made only of whitespace counts as absent: the box is cleared and the mode
                // radio is left as it is.
                if (String.IsNullOrWhiteSpace(folderName) == false)
                {
                    this._FolderNameTextBox.Text = this._FolderNameInitialValue = folderName;
                    this._FolderNameRadioButton.Checked = true;
                }
                else
                {
                    this._FolderNameTextBox.Text = String.Empty;
                }
            }
            // Область поиска.
            {
                // The department radio is the default, and each stored flag that exists then
                // overrides it. The two buttons share a group box, so checking one unchecks the
                // other.
                this._InTheDepartmentRadioButton.Checked = true;
                IObjectPropertyHolder searchInDepartmentExecutor = this.ObjectHolder[EDMS_Routes_CopyReferencePoint.SearchInDepartmentExecutor];
                if (searchInDepartmentExecutor != null && searchInDepartmentExecutor.Exists)
                {
                    this._InTheDepartmentRadioButton.Checked = searchInDepartmentExecutor.BoolValue;
                }
                IObjectPropertyHolder searchInFolderExecutor = this.ObjectHolder[EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor];
                if (searchInFolderExecutor != null && searchInFolderExecutor.Exists)
                {
                    this._InTheFolderRadioButton.Checked = searchInFolderExecutor.BoolValue;
                }
            }
            // The baselines are taken from the radio state after loading, not from the raw
            // properties, so they hold the default when no property was stored.
            this._SearchInDepartmentExecutorInitialValue = this._InTheDepartmentRadioButton.Checked;
            this._SearchInFolderExecutorInitialValue = this._InTheFolderRadioButton.Checked;
            if (!this.IsNew)
            {
                this._AdviseOnValueChangedEvents();
            }
        }
        /// <summary>
        /// Only the catalog-mode radio is subscribed. It shares a group box with the name-mode
        /// radio, so switching either way changes its Checked state and raises this handler.
        /// </summary>
        private void _FolderRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this._UpdateControlEnable();
            this._ValidateForm(false);
        }
        /// <summary>
        /// Инициализация элементов выбора и полей ввода.
        /// </summary>
        private void _InitializeControls()
        {
            // Исполнитель.
            {
                // The executor editor is bound to the Executor attribute of the point's own
                // category.
                this._Executor.Attribute = this.ObjectHolder.Category[RoutePoint.Attributes.Executor.Tag];
                this._Executor.FormManager = this.FormManager;
            }
            // Папка.
            {
                // The folder editor is bound to the Folders attribute of the folder category
                // looked up by name. If the lookup gives null, the editor keeps no attribute or
                // FormManager.
                ICategoryDescriptionHolder folderDefinition = this.ObjectHolder.Session.CategoriesManager.FindCategories(new String[] { "JalmeZo.Business logic.Folder" })[0];
                if (folderDefinition != null)
                {
                    this._Folder.Attribute = folderDefinition[Folder.Attributes.Folders.Tag];
                    this._Folder.FormManager = this.FormManager;
                }
            }
        }
        /// <summary>
        /// Подписка на события, возникающие при изменении значений полей формы.
        /// </summary>
        private void _AdviseOnValueChangedEvents()
        {
            // Each handler attached here is detached in _UnadviseOnValueChangedEvents. The two
            // lists must stay in step.
            this._Executor.OnValueChanged += this._Executor_OnValueChanged;
            this._Folder.OnValueChanged += this._Folder_OnValueChanged;
            this._FolderNameTextBox.TextChanged += this._FolderNameTextBox_TextChanged;
            this._FolderRadioButton.CheckedChanged += this._FolderRadioButton_CheckedChanged;
            this._InTheDepartmentRadioButton.CheckedChanged += this._InTheDepartmentRadioButton_CheckedChanged;
            this._InTheFolderRadioButton.CheckedChanged += this._InTheFolderRadioButton_CheckedChanged;
        }
        /// <summary>
        /// Отписка от событий, возникающих при изменении значений полей формы.
        /// </summary>
        private void _UnadviseOnValueChangedEvents()
        {
            this._Executor.OnValueChanged -= this._Executor_OnValueChanged;
            this._Folder.OnValueChanged -= this._Folder_OnValueChanged;
            this._FolderNameTextBox.TextChanged -= this._FolderNameTextBox_TextChanged;
            this._FolderRadioButton.CheckedChanged -= this._FolderRadioButton_CheckedChanged;
            this._InTheDepartmentRadioButton.CheckedChanged -= this._InTheDepartmentRadioButton_CheckedChanged;
            this._InTheFolderRadioButton.CheckedChanged -= this._InTheFolderRadioButton_CheckedChanged;
        }
        /// <summary>
        /// Обработка события изменения содержимого поля имени папки.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы обрабатываемого события.</param>
        private void _FolderNameTextBox_TextChanged(object sender, EventArgs e)
        {
            String text = this._FolderNameTextBox.Text;
            // An emptied box deletes the FolderName property rather than storing an empty string.
            // Any other text is reported against the loaded name.
            if (String.IsNullOrEmpty(text))
            {
                this.ProcessValueDeleted(EDMS_Routes_CopyReferencePoint.FolderName);
            }
            else
            {
                this.ProcessValueChanged(EDMS_Routes_CopyReferencePoint.FolderName,
                    this._FolderNameInitialValue, text);
            }
            this._ValidateForm(false);
        }
        /// <summary>
        /// Обработка события изменения содержимого поля Папка.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы обрабатываемого события.</param>
        private void _Folder_OnValueChanged(object sender, EventArgs e)
        {
            // The helper gets the baseline OID, the editor and the property tag, so the change is
            // reported against the value loaded or last saved.
            this.ProcessObjectReferenceValueChanged(this._FolderInitialValueOID, this._Folder,
                EDMS_Routes_CopyReferencePoint.Folder);
            this._ValidateForm(false);
        }
        /// <summary>
        /// Обработка события изменения содержимого поля Исполнитель.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы обрабатываемого события.</param>
        private void _Executor_OnValueChanged(object sender, EventArgs e)
        {
            this.ProcessObjectReferenceValueChanged(this._ExecutorInitialValueOID, this._Executor,
                RoutePoint.Attributes.Executor.Tag);
            this._ValidateForm(false);
        }
        /// <summary>
        /// Проверка корректности заполнения формы.
        /// </summary>
        /// <param name="shutdown">Признак завершения работы формы.</param>
        /// <returns><b>true</b> - значения свойств корректны</returns>
        private bool _ValidateForm(bool shutdown)
        {
            // A form with no object, or one that is shutting down, is treated as valid, and no
            // error icons are changed.
            if (this.ObjectHolder == null || shutdown)
            {
                return true;
            }
            bool result = true;
            // Every error is cleared first, so each call shows only the problems found now.
            this._ErrorProvider.SetError(this._Executor, String.Empty);
            this._ErrorProvider.SetError(this._Folder, String.Empty);
            this._ErrorProvider.SetError(this._FolderNameTextBox, String.Empty);
            if (this._Executor.Value == null)
            {
                this._ErrorProvider.SetError(this._Executor, Resources.FieldExecutorMustBeSpecified);
                this._ErrorProvider.SetIconPadding(this._Executor, -54);
                result = false;
            }
            // Only the folder input of the active mode is checked. For example, in name mode an
            // empty catalog folder gives no error, but an empty name box does.
            if (this._FolderRadioButton.Checked)
            {
                if (this._Folder.Value == null)
                {
                    this._ErrorProvider.SetError(this._Folder, Resources.FieldFolderMustBeSpecified);
                    this._ErrorProvider.SetIconPadding(this._Folder, -54);
                    result = false;
                }
            }
            else if (String.IsNullOrEmpty(this._FolderNameTextBox.Text))
            {
                this._ErrorProvider.SetError(this._FolderNameTextBox, Resources.FieldFolderMustBeSpecified);
                this._ErrorProvider.SetIconPadding(this._FolderNameTextBox, -20);
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Вызывается при закрытии формы.
        /// </summary>
        public override
            void Shutdown()
        {
            // Handlers are detached before base shutdown, so later control changes are not
            // reported to the object.
            this._ValidateForm(true);
            this._UnadviseOnValueChangedEvents();
            base.Shutdown();
        }
        /// <summary>
        /// Вызывается при успешном сохранении объекта.
        /// </summary>
        public override
            void SaveCompleted()
        {
            // Returns after the base call when the form was never activated, because the baselines
            // were never loaded then.
            base.SaveCompleted();
            if (!this.Activated)
            {
                return;
            }
            // The baselines are moved to the just-saved values, so later edits are compared with
            // the saved state, not with the state at activation.
            if (this._Executor.Value != null)
            {
                this._ExecutorInitialValueOID = (DS.OID)this._Executor.Value;
            }
            else
            {
                this._ExecutorInitialValueOID = OID.Unspecified;
            }
            if (this._Folder.Value != null)
            {
                this._FolderInitialValueOID = (DS.OID)this._Folder.Value;
            }
            else
            {
                this._FolderInitialValueOID = OID.Unspecified;
            }
            // The name baseline takes the box text as it is, so an empty box gives an empty
            // string, not the null set by loading.
            this._FolderNameInitialValue = this._FolderNameTextBox.Text;
            this._SearchInDepartmentExecutorInitialValue = this._InTheDepartmentRadioButton.Checked;
            this._SearchInFolderExecutorInitialValue = this._InTheFolderRadioButton.Checked;
            // Warnings and enabling are refreshed because saving can change the state they depend
            // on.
            this.UpdateWarningsState();
            this._UpdateControlEnable();
        }
        public override
            bool CanSave
        {
            get
            {
                // An inactive form has loaded nothing, so it does not block saving.
                if (!this.Activated)
                {
                    // Родительская форма еще не может ответить, поэтому возвращаем заведомо правильный ответ.
                    return true;
                }
                // A failed validation blocks saving before warnings are refreshed or the base
                // class is asked.
                if (!this._ValidateForm(false))
                {
                    return false;
                }
                this.UpdateWarningsState();
                return base.CanSave;
            }
        }
        /// <summary>
        /// Обновить доступность элементов.
        /// </summary>
        private void _UpdateControlEnable()
        {
            // Design mode always enables the controls. Otherwise the point must be open and the
            // user must be an author.
            Boolean enabled = this.IsDesignMode || this._IsControlsEnabled;
            // The input of the inactive mode is cleared. Clearing the box raises TextChanged,
            // which deletes the FolderName property, and nulling the folder editor drops the
            // stored reference. Only one of the two folder properties can survive a mode switch.
            if (this._FolderRadioButton.Checked)
            {
                this._FolderNameTextBox.Text = String.Empty;
            }
            if (this._FolderNameRadioButton.Checked)
            {
                this._Folder.Value = null;
            }
            // The catalog editor is enabled only in catalog mode. The name box and the
            // search-scope controls are enabled only in name mode. For example, with enabled true
            // and catalog mode on, the editor is on and the name box and search group are off.
            this._Folder.Enabled = this._FolderRadioButton.Checked && enabled;
            this._FolderNameTextBox.Enabled = this._SearchGroupBox.Enabled =
                this._InTheDepartmentRadioButton.Enabled = this._InTheFolderRadioButton.Enabled =
                this._FolderRadioButton.Checked ? false : enabled;
            this._Executor.Enabled = enabled;
            this._FolderRadioButton.Enabled = enabled;
            this._FolderNameRadioButton.Enabled = enabled;
        }
        /// <summary>
        /// Доступность элементов управления.
        /// </summary>
        private Boolean _IsControlsEnabled
        {
            // A closed point or route locks the form before authorship is checked, so even an
            // author cannot edit a finished stage.
            get
            {
                // Завершённый этап
                if (this.IsPointClosed || this.IsRouteClosed)
                {
                    return false;
                }
                // Текущий пользователь - автор.
                if (this.IsCurrentUserRouteAuthor || this.IsCurrentUserAuthor)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Both flags are reported because checking one radio unchecks the other, so a single click
        /// changes both properties.
        /// </summary>
        private void _InTheDepartmentRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(EDMS_Routes_CopyReferencePoint.SearchInDepartmentExecutor,
                this._SearchInDepartmentExecutorInitialValue, this._InTheDepartmentRadioButton.Checked);
            this.ProcessValueChanged(EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor,
                this._SearchInFolderExecutorInitialValue, this._InTheFolderRadioButton.Checked);
        }
        /// <summary>
        /// The mirror of the department handler. Both flags are reported, each against its own
        /// baseline.
        /// </summary>
        private void _InTheFolderRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged(EDMS_Routes_CopyReferencePoint.SearchInFolderExecutor,
                this._SearchInFolderExecutorInitialValue, this._InTheFolderRadioButton.Checked);
            this.ProcessValueChanged(EDMS_Routes_CopyReferencePoint.SearchInDepartmentExecutor,
                this._SearchInDepartmentExecutorInitialValue, this._InTheDepartmentRadioButton.Checked);
        }
        #endregion

        #region Protected memebers

        /// <summary>
        /// Исходное значение поля Исполнитель.
        /// </summary>
        private DS.OID _ExecutorInitialValueOID = OID.Unspecified;
        /// <summary>
        /// Исходное значение поля имени папки.
        /// </summary>
        private String _FolderNameInitialValue;
        /// <summary>
        /// Исходное значение поля Папка.
        /// </summary>
        private DS.OID _FolderInitialValueOID = OID.Unspecified;
        /// <summary>
        /// Исходное значение поля, указывающее область поиска - в папке.
        /// </summary>
        private Boolean _SearchInFolderExecutorInitialValue;
        /// <summary>
        /// Исходное значение поля, указывающее область поиска - в подразделении.
        /// </summary>
        private Boolean _SearchInDepartmentExecutorInitialValue;
        #endregion
    }
}
