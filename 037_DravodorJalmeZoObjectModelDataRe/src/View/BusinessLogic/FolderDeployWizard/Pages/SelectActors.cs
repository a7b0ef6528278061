namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.Pages
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.FUIS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// Page of the folder distribution wizards (copies and links) where the users are chosen.
    /// On first showing, the users who already have the folder (the keys of the welcome page's
    /// UserOnFolders) are selected, so that leaving them selected keeps their folder.
    /// Choosing nobody is allowed: it takes the folder away from everybody who has it.
    /// Built in code (the department/user control fills the page).
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class SelectActors : Dravodor.FUIS.Wizard.Page
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly DepartmentControl2 _ActorsControl;

        public SelectActors(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
            PageDescription = Resources.SelectActorsDescription;
            _ActorsControl = new DepartmentControl2
            {
                Dock = DockStyle.Fill,
                MultiSelect = true,
                DistributionListsVisiblity = true,
            };
            Controls.Add(_ActorsControl);
        }

        /// <summary>
        /// The users chosen on the page.
        /// </summary>
        public DS.OID[] SelectedActors
        {
            get { return _ActorsControl.SelectedItems ?? new DS.OID[0]; }
            set { _ActorsControl.SelectedItems = value; }
        }

        protected override void OnPageShown(ShowEventArgs e)
        {
            Master.NextEnabled = true;
            base.OnPageShown(e);

            if (_ActorsControl.Session != null)
                return;
            using (new SystemWaitCursor())
            {
                _ActorsControl.Session = _JalmeZoSession;
                _ActorsControl.Refresh();
                DS.OID[] current = _UsersHavingFolder();
                if (current != null && current.Length != 0)
                    _ActorsControl.SelectedItems = current;
            }
        }

        private DS.OID[] _UsersHavingFolder()
        {
            var copyWelcome = GetPreviousPage(typeof(WelcomePage)) as WelcomePage;
            if (copyWelcome != null)
                return Sets.GetKeyArray(copyWelcome.UserOnFolders);
            var linkWelcome = GetPreviousPage(typeof(FolderDeployLink.Pages.WelcomePage)) as FolderDeployLink.Pages.WelcomePage;
            if (linkWelcome != null)
                return Sets.GetKeyArray(linkWelcome.UserOnFolders);
            return null;
        }
    }
}
