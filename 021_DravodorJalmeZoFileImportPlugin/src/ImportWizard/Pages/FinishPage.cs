/*
 * Last page; its designer marks it finished with exterior layout.
 */
using Dravodor.FUIS.Wizard;
using DS;

namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
    internal partial class FinishPage : Page
    {
        public FinishPage()
        {
            InitializeComponent();
        }
    } // class
} // namespace
