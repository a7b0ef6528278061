#region Using Directives

using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

#endregion

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    /// <summary>
    /// Confirmation page of the child wizard
    /// </summary>
    partial class ConfirmationPage : ActionsConfirmationPage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmationPage()
        {
            // All confirmation behaviour comes from ActionsConfirmationPage; this page adds only
            // designer setup.
            InitializeComponent();
        }
    }
}
