/*
 * Final wizard page: when its checkbox is ticked, validation is cancelled and the wizard jumps
 * back to SelectRouteActors so another pass can start.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard.Pages
{
    public partial class FinishPage : global::Dravodor.FUIS.Wizard.Page
    {
        public FinishPage()
        {
            InitializeComponent();
        }

        #region EventHandler
        private void FinishPage_ValidatePage(object sender, CancelEventArgs e)
        {
            if(_CheckBox_Again.Checked)
            {
                // Cancelling the validation keeps the page from being accepted as finished.
                e.Cancel = true;
                Master.MoveTo(typeof(SelectRouteActors));
            }
        }
        #endregion

    }
}
