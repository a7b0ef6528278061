using System.ComponentModel;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
    /// <summary>
    /// Page that saves the route of the wizard (RouteWizard.PerformActions) while showing its
    /// progress; the saving runs as the page's action.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ProgressPage : ActionsPage, IAction
    {
        private readonly RouteWizard _RouteWizard;

        public ProgressPage(RouteWizard routeWizard)
        {
            _RouteWizard = routeWizard;
        }

        public string Description
        {
            get { return Resources.ProgressPageDescription; }
        }

        /// <summary>
        /// The route is saved in its own transaction inside PerformActions, so the page adds none.
        /// </summary>
        public void BeginTransaction()
        {
        }

        public void Perform(INotificatable actionProgressNotificatable)
        {
            _RouteWizard.PerformActions(actionProgressNotificatable);
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }
    }
}
