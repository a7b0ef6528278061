using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    /// <summary>
    /// Site for business logic extension of the JalmeZo.
    /// </summary>
    public interface IBusinessLogicViewSite
    {
        /// <summary>
        /// Creates a form for configuration of the routes.
        /// </summary>
        /// <param name="documentObject">An object to which 
        /// the route will be attached.</param>
        /// <param name="routeManager">Site of the route manager.</param>
        /// <param name="serialRoutesCreationHelper">Object,
        /// which help to building of the routes.</param>
        /// <returns>An instance of the route configuration
        /// form.</returns>
        System.Windows.Forms.Form CreateSerialRoutesConfigurationForm(
            Data.IObjectHolder documentObject,
            Data.ExternalModules.InterfaceHolder<JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager> routeManager,
            out Data.BusinessLogic.Routes.ISerialRoutesCreationHelper serialRoutesCreationHelper);
        /// <summary>
        /// Creates a select department dialog.
        /// </summary>
        /// <param name="jalmeZoSession">Session for opened objects.</param>
        /// <returns>A new instance of select department dialog.</returns>
        BusinessLogic.ISelectDepartmentDialog CreateSelectDepartmentDialog(Data.IJalmeZoSession jalmeZoSession);

        /// <summary>
        /// Creates a route wizard.
        /// </summary>
        BusinessLogic.Routes.IRouteWizard CreateRouteWizard();

        /// <summary>
        /// Creates a resolver for typical texts.
        /// </summary>
        BusinessLogic.TypicalTexts.ITypicalTextResolver CreateTypicalTextResolver();

        /// <summary>
        /// The helper works within the given session and route manager.
        /// </summary>
        BusinessLogic.Routes.IRoutePointCreationHelper CreateRoutePointHelper(Data.IJalmeZoSession session, JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteManager routeManager);

        /// <summary>
        /// The document type OID limits the offered route templates to that type.
        /// </summary>
        BusinessLogic.Routes.SelectForm.ISelectRouteTemplateForm CreateSelectRouteTemplateForm(Data.IJalmeZoSession session, OID documentTypeOID);

        /// <summary>
        /// userCanCreatePublicRouteTemplates decides whether the save form may store a template as
        /// public.
        /// </summary>
        BusinessLogic.Routes.SelectForm.ITemplateSaveForm CreateTemplateSaveForm(Data.IJalmeZoSession session, OID documentTypeOID, bool userCanCreatePublicRouteTemplates);

        /// <summary>
        /// Report viewer helper bound to the given session.
        /// </summary>
        Data.Reporting.IReportViewerHelper CreateReportViewer(Data.IJalmeZoSession jalmeZoSession);

        Data.Reporting.IReportChooseFrom CreateReportChooseForm();
    }
}
