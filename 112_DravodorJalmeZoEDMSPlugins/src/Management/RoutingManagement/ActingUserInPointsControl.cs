/*
 * Settings control built around one button. The button opens a task-type selection dialog and
 * applies the loaded task types when the dialog closes with OK. The control never reports itself
 * dirty and its save hooks do nothing, so the host's save cycle passes over it. ActivateRoutine
 * stores the session and attaches the click handler, and Shutdown detaches it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    internal partial class ActingUserInPointsControl : UserControl, IRouteManagementSettingsControl
    {
        public ActingUserInPointsControl()
        {
            this.InitializeComponent();
            // Hidden at construction; nothing in this class shows it again.
            this._LinkLabelActingInPoints.Visible = false;
        }

        public IRouteManagementHostForm HostForm { get; set; }

        public bool Dirty
        {
            get
            {
                return false;
            }
        }

        private IJalmeZoSession _Session;

        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            // The object holder must also be an ISessionHolder, otherwise this cast throws
            // InvalidCastException.
            _Session = ((ISessionHolder)objectHolder).Session;
            _ButtonSetupInheritance.Click += new EventHandler(_ButtonSetupInheritance_Click);
        }

        /// <summary>
        /// Loads task types for the child categories of the route basic-point category, as returned
        /// by the categories manager.
        /// </summary>
        private static TaskType[] _LoadTaskTypes(IJalmeZoSession session) {
            var objectManager = session.ObjectDataCategoriesManager;
            var childrenCategoriesInRoutes = objectManager.GetChildCategories(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.BasicPoint.Category.OID, false);
            var taskTypes = TaskType.Load(objectManager, childrenCategoriesInRoutes);
            return taskTypes;
        }

        private void _ButtonSetupInheritance_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops early if the PointWithActingInformation category is missing; the
                // ApplicationException is caught below and shown like any other error.
                if (!_Session.ObjectDataManager.GetExistance(Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.PointWithActingInformation.Category.ID)) {
                    throw new ApplicationException("Category PointWithActingInformation not exists");
                }
                var taskTypes = _LoadTaskTypes(_Session);
                DialogResult dialogResult;
                // The dialog receives the same array that is applied afterwards, and it is
                // disposed before any ApplyChanges runs.
                using (var selectionForm = new SelectTaskTypesForActingInfoForm() {
                    TaskTypes = taskTypes
                })
                
                {
                    dialogResult = selectionForm.ShowDialog(this);
                }
                if (dialogResult != DialogResult.OK) return;
                // ApplyChanges runs on every loaded task type, changed or not; if one throws,
                // those before it stay applied and the rest are skipped.
                foreach (var taskType in taskTypes) {
                    taskType.ApplyChanges();
                }
            }
            catch (Exception exception)
            {
                // Shows the message and full exception text, using the group box's text as the
                // caption.
                FUIS.ErrorUI.ExceptionForm.ShowException(this, exception.Message, exception.ToString(), _GroupBoxRemoveWorkflowsPolicy.Text);
            }
        }

        public void SaveRoutine()
        {

        }

        public void SaveCompleted()
        {

        }

        public void Shutdown()
        {
            // Removing a fresh delegate instance works because delegates compare equal by target
            // and method.
            _ButtonSetupInheritance.Click -= new EventHandler(_ButtonSetupInheritance_Click);
        }
    }
}
