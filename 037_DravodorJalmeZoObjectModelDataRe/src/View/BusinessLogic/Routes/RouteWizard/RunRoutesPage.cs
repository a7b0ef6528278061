using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
    /// <summary>
    /// Last page of the route wizard before saving: the user chooses whether the route starts at
    /// once (RouteWizard reads StartRoute when the page is validated).
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class RunRoutesPage : Dravodor.FUIS.Wizard.Page
    {
        private readonly RouteWizard _RouteWizard;
        private readonly CheckBox _StartRouteCheckBox = new CheckBox();

        public RunRoutesPage(RouteWizard routeWizard)
        {
            _RouteWizard = routeWizard;
            PageTitle = Resources.RunRoutesPageTitle;
            PageDescription = Resources.RunRoutesPageDescription;

            _StartRouteCheckBox.Text = Resources.RunRoutesPageStartRoute;
            _StartRouteCheckBox.AutoSize = true;
            _StartRouteCheckBox.Checked = true;
            _StartRouteCheckBox.Location = new System.Drawing.Point(16, 16);
            Controls.Add(_StartRouteCheckBox);
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Whether the route is started after it has been saved.
        /// </summary>
        public bool StartRoute
        {
            get { return _StartRouteCheckBox.Checked; }
            set { _StartRouteCheckBox.Checked = value; }
        }
    }
}
