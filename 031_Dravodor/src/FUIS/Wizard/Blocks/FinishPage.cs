using Dravodor.FUIS.Properties;

namespace Dravodor.FUIS.Wizard.Blocks
{
    /// <summary>
    /// Last page of a wizard: tells that the work is done; its Next button finishes the wizard.
    /// </summary>
    public class FinishPage : Page
    {
        public FinishPage()
        {
            PageLayout = PageLayout.Exterior;
            PageTitle = LocalizableResources.FinishPageTitle;
            PageDescription = LocalizableResources.FinishPageDescription;
            Finished = true;
        }
    }
}
