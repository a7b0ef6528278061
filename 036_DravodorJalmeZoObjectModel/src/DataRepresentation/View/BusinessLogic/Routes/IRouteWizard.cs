/*
 * Extends IRouteDesigner into a disposable wizard contract. It exposes the wizard's caption,
 * WinForms host form, department control, route points category and settable site. It reports
 * results as OID and RoutePointExecutor arrays of template, selected, saved and created route
 * points.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    public interface IRouteWizard : IRouteDesigner, IDisposable
    {
        IDepartmentControl DepartmentControl { get; }
        string Caption { get; set; }
        bool RouteStarted { get; }
        bool CloseApplicationAfterWizrdFinished { get; }
        bool CanCreatePointToMySelf { get; set; }        
        System.Windows.Forms.Form WizardMasterForm { get; }
        ICategoryDescriptionHolder RoutePointsCategory { get; set; }
        IRouteWizardSite WizardSite { get; set; }

        bool ApplyToAllExecutors { get; }
        IObjectHolder NewRoutePointTemplateObject { get;}
        /// <summary>
        /// Executors are offered both as an OID array and as a RoutePointExecutor array.
        /// SelectedActors and SelectedExecutors repeat this split.
        /// </summary>
        OID[] TemplateRoutePointExecutors { get;}
        RoutePointExecutor[] TemplateRoutePointExecutors2 { get;}
        OID[] SavedRoutePointsOIDs { get;}
        

        OID[] SelectedActors { get;}
        RoutePointExecutor[] SelectedExecutors { get;}

        OID[] CreatedRoutePointsOIDs { get; set; }
        bool ShowStartRoutePage { get; set; }
    }
}
