/*
 * Defines the site that IRouteWizard.WizardSite holds. It has hooks before and after saving, a
 * SaveRoute call taking an IProgressInfo and a page-load notification, plus bool-returning hooks
 * that apply an author or executor OID to a route point object.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    public interface IRouteWizardSite
    {
        bool CustomSaving { get; }
        void OnBeforeSave(IProgressInfo progressInfo);
        void OnAfterSave(bool completed);
        void SaveRoute(IProgressInfo progressInfo);
        void OnPageLoad(object pageObject, IForm pageForm);
        bool ApplyRoutePointAuthor(IObjectHolder routePointObject, DS.OID authorOID);
        bool ApplyRoutePointExecutor(IObjectHolder routePointObject, DS.OID executorOID);
    }

    /// <summary>
    /// IRouteWizardSite3 inherits through IRouteWizardSite2, so implementing it requires every
    /// member of all three.
    /// </summary>
    public interface IRouteWizardSite2 : IRouteWizardSite
    {
        object[] AlternativeWizardPages { get; set; }
    }

    public interface IRouteWizardSite3 : IRouteWizardSite2
    {
        void ObjectHolderInitCompleted(object pageObject, IObjectHolder objectHolder);
    }
}
