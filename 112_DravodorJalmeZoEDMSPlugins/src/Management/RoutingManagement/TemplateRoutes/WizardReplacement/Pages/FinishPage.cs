/*
 * The last wizard page. When the "again" box is checked, validating the page cancels finishing and
 * moves the wizard back to SelectUserPage, so another replacement can run.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
	/// <summary>
	/// Последняя страниица мастера.
	/// </summary>
    public partial class FinishPage : Page
	{
		/// <summary>
		/// Инициализирует экземпляр класса.
		/// </summary>
        public FinishPage()
		{
			InitializeComponent();
		}

        private void FinishPagecs_ValidatePage(object sender, CancelEventArgs e)
        {
            if (_CheckBox_Again.Checked)
            {
                // Cancelling keeps the wizard open, which the move then needs.
                e.Cancel = true;
                Master.MoveTo(typeof(SelectUserPage));
            }
        }
	}
}
