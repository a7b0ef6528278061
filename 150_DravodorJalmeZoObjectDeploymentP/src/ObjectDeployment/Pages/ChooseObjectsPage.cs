#region Using Directives

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS.Wizard.Blocks;

#endregion

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    /// <summary>
    /// Page of the child wizard "choose objects"
    /// </summary>
    partial class ChooseObjectsPage : Dravodor.FUIS.Wizard.Page
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public ChooseObjectsPage()
        {
            // The page only sets up its designer controls; it has no logic of its own here.
            InitializeComponent();
        }
    }
}
