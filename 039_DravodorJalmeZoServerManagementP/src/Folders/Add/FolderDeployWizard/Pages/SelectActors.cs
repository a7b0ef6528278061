/*
 * Wraps a multi-select department control as a wizard page. The control gets the wizard's session
 * only the first time the page is shown. SelectedActors reads and writes the control's selection,
 * and validation rejects the page while nothing is selected.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2;
using Dravodor.JalmeZo.ObjectModel.UDDT;
using Dravodor.JalmeZo.ObjectModel.Interfaces.ClassManager;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Interfaces;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Add.FolderDeployWizard.Pages
{
    [Browsable(false)]
    [ToolboxItem(false)]
    partial class SelectActors : Page
    {
        public SelectActors()
        {
            InitializeComponent();           
        }

        protected override void OnPageShown(ShowEventArgs e)
        {
            // Next is always enabled here; an empty selection is caught later in
            // SelectActors_ValidatePage.
            Master.NextEnabled = true;

            base.OnPageShown(e);

            FolderDeployWizard w = (FolderDeployWizard)Master;

			Session session = w.Session;

			// The session is assigned and the control refreshed only once, so showing the page
			// again does not reload the control.
			if (_ActorsControl.Session == null)
			{
				using (new SystemWaitCursor())
				{
					_ActorsControl.Session = w.Session;
					_ActorsControl.Refresh();
				}
			}
        }


        public DS.OID[] SelectedActors
        {
            get
            {
                DS.OID[] selectedActors = _ActorsControl.SelectedItems;

                return selectedActors;
            }
            set
            {
                _ActorsControl.SelectedItems = value;
            }
        }

        private void SelectActors_ValidatePage(object sender, CancelEventArgs e)
        {
            // An empty selection, with zero OIDs, cancels validation.
            e.Cancel = SelectedActors.Length == 0;
        }
    }
}
