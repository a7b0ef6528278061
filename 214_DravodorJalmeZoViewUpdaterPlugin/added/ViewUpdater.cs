using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard.Pages;

namespace Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard
{
    /// <summary>
    /// The employees update wizard: the route wizard of the client (IBusinessLogicViewSite.CreateRouteWizard) shows its participants
    /// page, where the employees are chosen; as its site this class gives it the pages that follow (IRouteWizardSite2.AlternativeWizardPages,
    /// read each time the participants are accepted): the progress page, which takes the chosen employees from the route wizard
    /// (IRouteWizard.SelectedActors, read when it is made) and updates each through the business-logic module, and the finish page, which
    /// can go back to the participants (SelectRouteActors). No route is made, so the site saves nothing.
    /// </summary>
    public class ViewUpdater : IRouteWizardSite2, IDisposable
    {
        public readonly IRouteWizard RouteWizard;

        public ViewUpdater(IJalmeZoSession jalmeZoSession, IViewSite viewSite)
        {
            if (jalmeZoSession == null)
            {
                throw new ArgumentNullException("jalmeZoSession");
            }
            RouteWizard = viewSite.BusinessLogic.CreateRouteWizard();
            RouteWizard.Session = jalmeZoSession;
            RouteWizard.DepartmentControl.MultiSelect = true;
            RouteWizard.Caption = Resource.DescriptionAction;
            RouteWizard.WizardSite = this;
        }

        /// <summary>
        /// The wizard's window.
        /// </summary>
        public Form Form
        {
            get { return RouteWizard.WizardMasterForm; }
        }

        /// <summary>
        /// Made anew at each reading (when the participants are accepted; the wizard's load reads it too, to tell that the site brings
        /// its own pages), so that the progress page takes the employees chosen at that time.
        /// </summary>
        public object[] AlternativeWizardPages
        {
            get { return new object[] { new ProgressPage(RouteWizard), new FinishPage() }; }
            set { }
        }

        public bool CustomSaving
        {
            get { return false; }
        }

        public void OnBeforeSave(IProgressInfo progressInfo)
        {
        }

        public void OnAfterSave(bool completed)
        {
        }

        public void SaveRoute(IProgressInfo progressInfo)
        {
        }

        public void OnPageLoad(object pageObject, IForm pageForm)
        {
        }

        public bool ApplyRoutePointAuthor(IObjectHolder routePointObject, DS.OID authorOID)
        {
            return false;
        }

        public bool ApplyRoutePointExecutor(IObjectHolder routePointObject, DS.OID executorOID)
        {
            return false;
        }

        public void Dispose()
        {
            RouteWizard.Dispose();
        }
    }
}
