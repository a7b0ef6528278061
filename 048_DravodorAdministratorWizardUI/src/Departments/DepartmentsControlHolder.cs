/*
 * Settings-page holder for DepartmentsContainer: the first ShowControl creates the container,
 * docks it to fill and adds it to the main form, and later calls reuse it after calling
 * RefreshActorsList on it. The Url is empty until the container exists and then comes from it.
 */
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.SettingsControls;

namespace Dravodor.AdministratorWizard.UI.Departments
{
    /// <summary>
    /// DepartmentsControlHolder
    /// </summary>
    public class DepartmentsControlHolder : BaseSettingsControlHolder
    {
        /// <summary>
        /// Null until the first ShowControl; then kept, so the main form receives the control only
        /// once.
        /// </summary>
        private DepartmentsContainer _DepartmentsContainer;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="mainForm"></param>
        public DepartmentsControlHolder(IMainForm mainForm)
            : base(mainForm)
        {
        }

        /// <summary>
        /// UniqueName DepartmentsContainer
        /// </summary>
        public override string UniqueName
        {
            get { return typeof(DepartmentsControlHolder).FullName; }
        }

        /// <summary>
        /// DisplayName DepartmentsContainer
        /// </summary>
        public override string DisplayName
        {
            // DisplayName and Description share the same resource string.
            get { return Resource.Departments; }
        }

        /// <summary>
        /// Description DepartmentsContainer
        /// </summary>
        public override string Description
        {
            get { return Resource.Departments; }
        }

        /// <summary>
        /// Icon of DepartmentsControl
        /// </summary>
        public override System.Drawing.Image Image
        {
            get { return Resource.Department; }
        }

        /// <summary>
        /// Creates DepartmentsContainer if needed
        /// </summary>
        private void _CreateDepartmentsContainerIfNeed()
        {
            if (_DepartmentsContainer != null)
            {
                // Unlike the actors holder, a reused container has RefreshActorsList called on it
                // before it is shown again.
                _DepartmentsContainer.RefreshActorsList();
                return;
            }

            _DepartmentsContainer = new DepartmentsContainer(_MainForm.DravodorAdministrativeSession);
            _DepartmentsContainer.Dock = DockStyle.Fill;

            _MainForm.AddControl(_DepartmentsContainer);
        }

        /// <summary>
        /// Shows DepartmentsContainer
        /// </summary>
        /// <returns></returns>
        public override Control ShowControl()
        {
            // Creation or refresh runs first so the main form always gets a non-null control.
            _CreateDepartmentsContainerIfNeed();
            _MainForm.ShowControl(_DepartmentsContainer);

            return _DepartmentsContainer;
        }

        /// <summary>
        /// Url
        /// </summary>
        public override string Url
        {
            get { return _DepartmentsContainer == null ? string.Empty : _DepartmentsContainer.Url; }
        }
    }
}
