using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using RoutePointSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    /// <summary>
    /// One executor chosen in the route wizard: an actor (user, department) or a recipient address
    /// object. A route point gets one executor; the wizard keeps one form page per UniqueID.
    /// </summary>
    public class RoutePointExecutor
    {
        private readonly string _DisplayName;

        public RoutePointExecutor(DS.OID executorID, IJalmeZoSession session)
        {
            ExecutorID = executorID;
            UniqueID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(executorID);
            _DisplayName = session.GetObjectsDisplayNames(executorID)[0];
        }

        public RoutePointExecutor(AddressDescription2 address, IJalmeZoSession session)
        {
            ExecutorID = address.ObjectOID;
            UniqueID = DS.OIDExtensions.IsEmptyOrUnspecified(address.ObjectOID)
                ? address.ToString()
                : Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(address.ObjectOID);
            _DisplayName = address.ToString();
        }

        /// <summary>
        /// The actor or the recipient address object that executes the point.
        /// </summary>
        public DS.OID ExecutorID { get; private set; }

        /// <summary>
        /// Tells executors apart (the text form of the executor's OID, or the address text).
        /// </summary>
        public string UniqueID { get; private set; }

        public override string ToString()
        {
            return _DisplayName;
        }

        /// <summary>
        /// Writes the executor into the Executor attribute of the route point.
        /// </summary>
        public static void CreateExecutorAddressInPoint(IObjectHolder routePoint, RoutePointExecutor executor)
        {
            routePoint[RoutePointSchema.Attributes.Executor.Tag].OID = executor.ExecutorID;
        }
    }
}
