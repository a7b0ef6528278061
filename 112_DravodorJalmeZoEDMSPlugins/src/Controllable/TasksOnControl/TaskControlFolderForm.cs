/*
 * In-place properties control for a folder of category "JalmeZo.EDMS.Folder for task control" that
 * edits two attributes: the executors and the number of days closed tasks are shown.
 * ActivateRoutine sets up the user picker, copies the stored values, or null and 0 for a new
 * object, into the controls and only then attaches the change handlers, so filling the controls
 * records no edit. Each handler passes the initial snapshot and the new value to
 * ProcessValueChanged, or deletes the attribute when the value is empty or zero. SaveCompleted
 * refreshes the snapshot, CanSave holds saving while names are unresolved, and ActionPerform runs
 * the reload-tasks command.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.FUIS.ErrorUI;
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable.TasksOnControl
{
    /// <summary>
    /// Форма для задачи контроля папки.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class TaskControlFolderForm : BasePropertiesControl
    {
        /// <summary>
        /// TaskControlFolderFormInfo registers the reload action under this name, and ActionPerform
        /// matches on it.
        /// </summary>
        public const string ACTION_RELOAD_TASKS_NAME = "TaskControlFolder.Action.ReloadTasks";

        /// <summary>
        /// Values as loaded or as last saved; the handlers pass them to ProcessValueChanged as the
        /// original value.
        /// </summary>
        private OID[] _ExecutorsInitial = null;
        private int _ClosedTasksPeriodDaysInitial = 0;

        #region Construction
        public TaskControlFolderForm()
        {
            InitializeComponent();
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Настраиваем визуальный массовый редактор ссылок на объекты.
            ICategoryDescriptionHolder categoryDescriptionHolder =
               this.Session.CategoriesManager.FindCategories(new string[] { 
                    "JalmeZo.EDMS.Folder for task control" })[0];

            if (categoryDescriptionHolder == null)
            {
                throw new ApplicationException("Category not found: JalmeZo.EDMS.Folder for task control");
            }

            // Executors attribute description taken from the category, so the picker edits that
            // attribute.
            IAttributeDescriptionHolder attribute =
                categoryDescriptionHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes.Executors.Tag];

            // Entries are picked from the employee dictionary, with documents shown as container
            // contents and folders as the hierarchy.
            _UsersControl.DictionaryOID = EmployeeDictionary.ID;
            _UsersControl.Attribute = attribute;
            _UsersControl.DictionaryContainerContents = Folder.Attributes.Documents.Tag;
            _UsersControl.DictionaryContainerHierarchy = Folder.Attributes.Folders.Tag;
            _UsersControl.UseObjectModelForm = true; // чтобы отображать в карточке подразделений только сотрудников

            #region Получаем значения объектных свойств

            // Получаем значения объектных свойств.
            IObjectPropertyHolder executorsHolder =
                ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes.Executors.Tag];

            IObjectPropertyHolder closedTasksPeriodDays = ObjectHolder[
                Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes.DisplayClosedTaskPeriodDays.Tag];

            // для случая режима создания (а не открытия) объекта
            _ExecutorsInitial = null;

            _ClosedTasksPeriodDaysInitial = 0;


            if (!IsNew) // режим открытия (а не создания) объекта
            {
                // A missing or absent attribute leaves the default null or 0 in place.
                if (executorsHolder != null && executorsHolder.Exists)
                {
                    _ExecutorsInitial = executorsHolder.OIDs;
                }

                if (closedTasksPeriodDays != null && closedTasksPeriodDays.Exists)
                {
                    _ClosedTasksPeriodDaysInitial = closedTasksPeriodDays.IntValue;
                }
            }

            // Set before _AdviseEvents runs, so these assignments raise no handler and mark
            // nothing as changed.
            _UsersControl.Value = _ExecutorsInitial;
            _NumericUpDownDays.Value = _ClosedTasksPeriodDaysInitial;
            #endregion

            _AdviseEvents();
        }

        private void _AdviseEvents()
        {
            _NumericUpDownDays.ValueChanged += new EventHandler(_NumericUpDownDays_ValueChanged);
            _UsersControl.OnValueChanged += new EventHandler(_UsersControl_OnValueChanged);
        }

        private void _UnAdviseEvents()
        {
            _NumericUpDownDays.ValueChanged -= new EventHandler(_NumericUpDownDays_ValueChanged);
            _UsersControl.OnValueChanged -= new EventHandler(_UsersControl_OnValueChanged);
        }
        #endregion

        #region BaseObjectModelControl Members

        public override bool CanSave
        {
            get
            {
                // If names are typed but not resolved, one resolve attempt is made; saving is
                // refused while any remain unresolved, otherwise the base class decides.
                if ((_UsersControl != null) &&
                    (_UsersControl.ResolveState != ResolveState.Resolved))
                {
                    _UsersControl.ResolveNames();

                    if (_UsersControl.ResolveState != ResolveState.Resolved)
                    {
                        return false;
                    }

                }

                return base.CanSave;
            }
        }
        #endregion

        #region Handlers for Controls

        private void _NumericUpDownDays_ValueChanged(object sender, EventArgs e)
        {
            // The designer caps the control at 365, and its minimum is left at the default 0, so
            // the cast stays in range.
            int newValue = (int)_NumericUpDownDays.Value;


            // Zero means no period: 0 deletes the attribute, while 30 is stored as 30 against the
            // initial value.
            if (newValue > 0)
            {
                ProcessValueChanged<int>(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes.
                    DisplayClosedTaskPeriodDays.Tag,
                    _ClosedTasksPeriodDaysInitial,
                    newValue);
            }
            else
            {
                ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes.
                    DisplayClosedTaskPeriodDays.Tag);
            }
        }

        private void _UsersControl_OnValueChanged(object sender, EventArgs e)
        {
            OID[] newValue = null;

            // The value is read when names are resolved or the control is not empty; an
            // unresolved, empty control leaves newValue null.
            if (_UsersControl.ResolveState == ResolveState.Resolved)
            {
                newValue = (DS.OID[])_UsersControl.Value;
            }
            else if ((_UsersControl.Empty == false))
            {
                newValue = (DS.OID[])_UsersControl.Value;
            }

            // A null or zero-length array both delete the attribute rather than storing an empty
            // list.
            if ((newValue != null) && (newValue.Length > 0))
            {
                ProcessValueChanged<OID[]>(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes.Executors.Tag,
                    _ExecutorsInitial,
                    newValue);
            }
            else
            {
                ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes.Executors.Tag);
            }
        }

        #endregion

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // After a save the current control values become the new baseline for later edits.
            _ExecutorsInitial = (DS.OID[])_UsersControl.Value;
            _ClosedTasksPeriodDaysInitial = (int)_NumericUpDownDays.Value;
        }

        #region IBasePropertiesControl Members

        private void _ActionReloadTasks_Perform()
        {
            try
            {
                // Choosing Cancel returns without contacting the module.
                if (MessageBox.Show(Parent, Resources.AskReloadTasks,
                        Resources.ActionReloadTasksName,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question)
                   != DialogResult.OK)
                {
                    return;
                }

                // The module interface is looked up by the module name "EDMS" and the interface's
                // full type name, and is disposed when the block ends.
                using (ITasksOnControlManager ITask = (ITasksOnControlManager)
                       Session.ExternalModuleManager.GetExternalModuleInterface(
                         "EDMS",
                         typeof(ITasksOnControlManager).FullName))
                {
                    // Passes this folder's object id.
                    ITask.ReloadFolder(base.ObjectHolder.Id);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the reload is shown in an error window titled
                // with the action name instead of being thrown on.
                ExceptionForm.ShowException(ex, Resources.ActionReloadTasksName);
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles every action first; only the reload name adds a step here.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ACTION_RELOAD_TASKS_NAME)
            {
                _ActionReloadTasks_Perform();
                return;
            }

        }
        #endregion
    }
}
