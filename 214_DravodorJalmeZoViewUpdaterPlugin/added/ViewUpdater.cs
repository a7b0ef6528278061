using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard.Pages;
using ViewRouteWizard = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;

namespace Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard
{
    /// <summary>
    /// The employees update wizard: the employees are chosen on the route wizard's participants page, the progress page
    /// updates each of them through the business-logic module, the finish page can go back to the participants.
    /// </summary>
    public class ViewUpdater : Dravodor.FUIS.Wizard.Master
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = Resource.DescriptionAction;
        }

        public IJalmeZoSession JalmeZoSession;
        public ViewRouteWizard.SelectRouteActors SelectRouteActors;

        public ViewUpdater(IJalmeZoSession jalmeZoSession, IViewSite viewSite)
        {
            if (jalmeZoSession == null)
            {
                throw new ArgumentNullException("jalmeZoSession");
            }
            var routeWizard = viewSite.BusinessLogic.CreateRouteWizard();
            routeWizard.Session = jalmeZoSession;
            routeWizard.DepartmentControl.MultiSelect = true;

            InitializeComponent();
            JalmeZoSession = jalmeZoSession;

            SelectRouteActors = new ViewRouteWizard.SelectRouteActors(routeWizard);
            SelectRouteActors.RouteActorsControl.MultiSelect = true;

            // FinishPage goes back to SelectRouteActors by type; ProgressPage takes the chosen employees from the route wizard.
            SetSequence(SelectRouteActors,
                        new ProgressPage(routeWizard),
                        new FinishPage());
        }
    }
}
