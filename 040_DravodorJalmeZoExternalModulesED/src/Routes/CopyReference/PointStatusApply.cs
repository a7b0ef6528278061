/*
 * Records a route point's outcome by writing two properties on that point through the injected
 * object data manager: a result reference in the coordination-result attribute and free text in
 * the executor-report field. SetGoodStatus and SetBadStatus differ only in which of the two fixed
 * result OIDs they pass. Both delegate to _SetDocumentStatus, which sends both values in a single
 * SetProperties call.
 */
using System;


using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.CopyReference
{
    /// <summary>
    /// Отвечает за выставление статусов
    /// </summary>
    internal class PointStatusApply
    {
        /// <summary>
        /// Set once in the constructor and never null after it, so the status methods need no null
        /// check.
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PointStatusApply(IObjectDataManager obj)
        {
            // Rejecting null here makes construction fail at once, rather than failing later on
            // the first status write.
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        /// <summary>
        /// Проставляет статус "Выполнено"
        /// <param name="statusText">текст статуса</param>
        /// </summary>
        public void SetGoodStatus(string statusText, DS.OID pointOID)
        {
            // Processor calls this after the document has been added to the folder, passing a
            // fixed resource text.
            _SetDocumentStatus(pointOID, Result.AgreeOID, statusText);
        }
        
        /// <summary>
        /// Проставляет статус "Отменено"
        /// <param name="statusText">текст статуса</param>
        /// </summary>
        public void SetBadStatus(string statusText, DS.OID pointOID)
        {
            // Processor passes an exception message here, so the report field holds the reason the
            // point failed.
            _SetDocumentStatus(pointOID, Result.NotAgreeOID, statusText);
        }

        void _SetDocumentStatus(DS.OID pointOID, DS.OID pointStatusOID, string statusText)
        {
            //проставляем статус точки маршрута
            var statusAttr = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create
                            (pointStatusOID, RoutePoint.Attributes.CoordinationResult.Tag);

            //установка результата подписания
            var executorTextStatus = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create
                                ( statusText,  PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT);

            var destProperties = new DS.ObjectProperty[] {  statusAttr, executorTextStatus};

            // The target is the route point itself, not the document, so both values land on the
            // point object.
            _Obj.SetProperties(pointOID, destProperties);
        }
    }
}
