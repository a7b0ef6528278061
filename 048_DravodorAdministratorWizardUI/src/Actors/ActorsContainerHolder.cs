/*
 * Settings-page holder that creates a single ActorsContainer in group mode on the first
 * ShowControl, adds it to the main form once and shows that same instance on every later call. Its
 * Url stays empty until the container exists and then forwards the container's help link.
 */
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.SettingsControls;

namespace Dravodor.AdministratorWizard.UI.Actors
{
    /// <summary>
    /// ActorsContainerHolder
    /// </summary>
    public class ActorsContainerHolder : BaseSettingsControlHolder
    {
        /// <summary>
        /// Null until the first ShowControl; afterwards reused, so the control is added to the main
        /// form only once and keeps its state between visits.
        /// </summary>
        private ActorsContainer _ActorsContainer;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="mainForm"></param>
        public ActorsContainerHolder(IMainForm mainForm)
            : base(mainForm)
        {
        }

        /// <summary>
        /// UniqueName ActorsContainer
        /// </summary>
        public override string UniqueName
        {
            get { return typeof(ActorsContainerHolder).FullName; }
        }

        /// <summary>
        /// DisplayName ActorsContainer
        /// </summary>
        public override string DisplayName
        {
            // DisplayName and Description share the same resource string.
            get { return Resource.Groups; }
        }

        /// <summary>
        /// Description ActorsContainer
        /// </summary>
        public override string Description
        {
            get { return Resource.Groups; }
        }

        /// <summary>
        /// Icon of ActorsContainer
        /// </summary>
        public override System.Drawing.Image Image
        {
            get { return Resource.users; }
        }

        /// <summary>
        /// Creates ActorsContainer if needed
        /// </summary>
        private void _CreatActorsContainerIfNeed()
        {
            if (_ActorsContainer != null)
            {
                return;
            }

            _ActorsContainer = new ActorsContainer(_MainForm.DravodorAdministrativeSession, ActrosType.Group);
            _ActorsContainer.Dock = DockStyle.Fill;

            _MainForm.AddControl(_ActorsContainer);
        }

        /// <summary>
        /// Shows ActorsContainer
        /// </summary>
        /// <returns></returns>
        public override Control ShowControl()
        {
            _CreatActorsContainerIfNeed();
            // Creation runs first so the main form is never asked to show a null control.
            _MainForm.ShowControl(_ActorsContainer);

            return _ActorsContainer;
        }

        /// <summary>
        /// Url
        /// </summary>
        public override string Url
        {
            get { return _ActorsContainer == null ? string.Empty : _ActorsContainer.Url; }
        }
    }
}
