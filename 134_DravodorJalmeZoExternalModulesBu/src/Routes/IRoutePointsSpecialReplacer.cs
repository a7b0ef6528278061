using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Замена двух передаваемых в контексте значений на действительные.
    /// </summary>
    internal interface IRoutePointsSpecialReplacer
    {
        /// <summary>
        /// Replaces the executors in the context's points with the actual executors.
        /// </summary>
        void ApplyRealExecutorsToPoints(IRouteContext context);
    }
    /// <summary>
    /// Creates a replacer bound to the given object data manager.
    /// </summary>
    internal interface IRoutePointsSpecialReplacerFactory
    {
        IRoutePointsSpecialReplacer CreateReplacer(IObjectDataManager obj);
    }
}
