/*
 * Confirmation step shown before the progress page; its behaviour comes from
 * ActionsConfirmationPage, and it supplies no description strings of its own.
 */
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
    internal partial class ConfirmationActors : ActionsConfirmationPage, IActionsConfirmationPageSupplier
    {
        public ConfirmationActors()
        {
            InitializeComponent();
        }

        #region IActionsConfirmationPageSupplier Members

        public string[] ActionConfirmationDescriptions
        {
            // Returns null rather than an array of descriptions.
            get { return null; }
        }

        #endregion
    }
}
