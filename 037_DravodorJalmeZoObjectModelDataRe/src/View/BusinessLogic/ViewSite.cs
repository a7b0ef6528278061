using System;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic
{
    /// <summary>
    /// The business-logic part of the client's view site (IViewSite.BusinessLogic): it makes the
    /// dialogs, wizards and helpers of the business-logic screens.
    /// </summary>
    public class ViewSite : IBusinessLogicViewSite
    {
        /// <summary>
        /// No part holds a serial-routes configuration form.
        /// </summary>
        public System.Windows.Forms.Form CreateSerialRoutesConfigurationForm(IObjectHolder documentObject,
            InterfaceHolder<IRouteManager> routeManager, out Data.BusinessLogic.Routes.ISerialRoutesCreationHelper serialRoutesCreationHelper)
        {
            throw new NotSupportedException("The serial routes configuration form is not available in this client.");
        }

        public ISelectDepartmentDialog CreateSelectDepartmentDialog(IJalmeZoSession jalmeZoSession)
        {
            return new SelectDepartmentDialog(jalmeZoSession);
        }

        public Routes.IRouteWizard CreateRouteWizard()
        {
            return new Routes.RouteWizard.RouteWizard();
        }

        public TypicalTexts.ITypicalTextResolver CreateTypicalTextResolver()
        {
            return new TypicalTexts.TypicalTextResolver();
        }

        public Routes.IRoutePointCreationHelper CreateRoutePointHelper(IJalmeZoSession session, IRouteManager routeManager)
        {
            return new Routes.RoutePointCreationHelper(session, routeManager);
        }

        public Routes.SelectForm.ISelectRouteTemplateForm CreateSelectRouteTemplateForm(IJalmeZoSession session, OID documentTypeOID)
        {
            return new Routes.SelectForm.SelectRouteTemplateForm(session, documentTypeOID);
        }

        /// <summary>
        /// No part holds a form that implements ITemplateSaveForm.
        /// </summary>
        public Routes.SelectForm.ITemplateSaveForm CreateTemplateSaveForm(IJalmeZoSession session, OID documentTypeOID, bool userCanCreatePublicRouteTemplates)
        {
            throw new NotSupportedException("The route template save form is not available in this client.");
        }

        public Data.Reporting.IReportViewerHelper CreateReportViewer(IJalmeZoSession jalmeZoSession)
        {
            return new Reporting.ReportViewerHelper(jalmeZoSession);
        }

        public Data.Reporting.IReportChooseFrom CreateReportChooseForm()
        {
            return new Reporting.ReportChooseForm();
        }
    }
}
