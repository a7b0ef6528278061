/*
 * The wizard's opening page, showing only a label from resources in the exterior layout.
 */
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    public partial class WelcomePage : Page
    {
        public WelcomePage()
        {
            InitializeComponent();
        }
    }
}
