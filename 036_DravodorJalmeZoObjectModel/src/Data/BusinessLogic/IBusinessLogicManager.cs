/*
 * Groups business-logic services reached from a session: two field settings managers, one for
 * document types and one for container views, a work statistics collector, a factory for serial
 * route helpers, and a lookup of child objects for a set of objects being deleted.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic {
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer;
    using WorkStatistics;
	using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics;
	using Routes;
	using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

    public interface IBusinessLogicManager {
        IManager DocumentTypeFieldSettingsManager { get; }
        IManager ContainerViewFieldSettingsManager { get; }
		IWorkStatisticsCollector WorkStatisticsCollector { get; }
		ISerialRoutesCreationHelper CreateSerialRoutesCreationHelper(IObjectHolder documentObject, InterfaceHolder<IRouteManager> routeManager);
		DS.OID[] GetChildObjectsForDeleteObjects(params DS.OID[] deleteObjects);
    }
}
