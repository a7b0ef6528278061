/*
 * Rebuilds the delivery queue from stored route points on a fixed interval. ReloadRequired
 * compares the time of the last Load with the interval. Load then scans every child category of
 * RoutePoint except an exclusion list, finds points whose document-execution tag equals the
 * delivery flag, and turns each point with a linked document into a QueueRecord. Points are read
 * in batches of twenty, ordered by creation time, and every empty outcome returns null rather than
 * an empty array.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.Queue;

using System;
using System.Collections.Generic;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
    internal class Reloader :
        IQueueReloader
    {
        /// <summary>
        /// Only the linked document is read per point, so _LoadRecords checks position 0 alone.
        /// </summary>
        private static readonly TPropertyTag[] _POINT_TAGS = new TPropertyTag[]{ RoutePoint.Attributes.LinkedDocument.Tag };
        /// <summary>
        /// Point categories in this list are removed before the search and never produce queue
        /// records.
        /// </summary>
        private static readonly OID[] _NOT_APPLICABLE_ROUTE_POINTS_FOR_EXECUTION_CONTAINER =
            new OID[]{ ScriptRoutePoint.Category.OID, // /ANLNSH-I/--903
                       EDMS_Routes_CopyReferencePoint.CategoryID, //ANLNSH-I--858
                       Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.PublicationOfDocumentInFolder.Category.OID, //ANLNSH-I--901
                       Dravodor.JalmeZo.ExternalModules.EDMS.Schema.RoutePoints.ApprovalWithDepartmentsHeadsPoint.Category.ID //ANLNSH-I--863
                     };

        private int _ReloadIntervalMinutes;
        private IDateSupplier _DateSupplier;
        private DateTime _LastReloadTime;
        private IObjectDataManager _Obj;

        /// <summary>
        /// A reload interval of zero or less throws; the initial delay is optional.
        /// </summary>
        public Reloader(int reloadIntervalMinutes,
                         IDateSupplier dateSupplier,
                         int reloadInitialMinutesDelay,
                         IObjectDataManager obj)
        {
            if (reloadIntervalMinutes <= 0) {
                throw new ArgumentException("reloadIntervalMinutes", "reloadIntervalMinutes");
            }
            _ReloadIntervalMinutes = reloadIntervalMinutes;
            _DateSupplier = dateSupplier ?? throw new ArgumentNullException("dateSupplier");

            _Obj = obj ?? throw new ArgumentNullException("obj");

            // Moves the last reload time back by the delay. For example, with a 60-minute interval
            // and a 15-minute delay, the first reload comes after 45 minutes. A delay of zero or
            // less leaves MinValue, so a reload is due at once.
            if (reloadInitialMinutesDelay > 0) {
                //Смещаем время последнего запуска загрузки очереди, чтобы напоминания о работах в очереди приходили правильно
                _LastReloadTime = dateSupplier.Now.AddMinutes(-reloadInitialMinutesDelay);
                TraceSources.Main.Instance.TraceInformation(string.Format("DeliveryQueue.Reloader _LastReloadTime set to: {0}", _LastReloadTime));
            }
        }

        public bool ReloadRequired {
            get {
                // MinValue means no reload has happened yet, so one is due immediately.
                if (_LastReloadTime == DateTime.MinValue) {
                    return true;
                }

                if ((_DateSupplier.Now - _LastReloadTime).TotalMinutes >= _ReloadIntervalMinutes) {
                    return true;
                }

                return false;
            }
        }

        public IQueueObject[] Load()
        {
            // The time is stamped before querying, so a load that finds nothing, or fails part
            // way, still delays the next reload by a full interval.
            _LastReloadTime = _DateSupplier.Now;
            TraceSources.Main.Instance.TraceInformation("DeliveryQueue.Reloader start...");

            OID[] containers = _Obj.CategoriesManager.GetChildCategories(RoutePoint.Category.OID, false);
            if ((containers == null) ||
                 (containers.Length == 0)) {
                return null;
                //Сейчас нету потомков контейнеров для точек маршрутов
            }

            // A set is used so the excluded categories can be removed by value; when nothing is
            // left, Load returns null.
            var containers2 = new OIDSet();
            containers2.AddRange(containers);
            foreach (OID oidNOT_APPLICABLE_ROUTE_POINTS_FOR_EXECUTION_CONTAINER in _NOT_APPLICABLE_ROUTE_POINTS_FOR_EXECUTION_CONTAINER) {
                containers2.Remove(oidNOT_APPLICABLE_ROUTE_POINTS_FOR_EXECUTION_CONTAINER);
            }
            if (containers2.Count == 0) {
                return null;
            }
            containers = containers2.ToArray();

            List<IQueueObject> recordsToSend = new List<IQueueObject>();
            for (int i = 0; i < containers.Length; i++) {
                OID point = containers[i];

                //Ищем все точки во всех таких контейнерах, в которых не установлен AddToDocumentExecution
                var catRes = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, point, DS.relopEQ.ConstVal);
                var catResAND = new TableRestrictionHelper(DS.resOR.ConstVal, new IRestrictionHelper[]{catRes});
                var addRes = new PropertyRestrictionHelper(Consts.TAG_ADD_TO_DOCUMENT_EXECUTION, Consts.DELIVER_FLAG_DOCUMENT_EXECUTION, DS.relopEQ.ConstVal);
                var addResAND = new TableRestrictionHelper(DS.resOR.ConstVal, new IRestrictionHelper[] { addRes });
                var resRes = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]{catResAND, addResAND});

                //Все точки записываем в году по времени создания
                SortOrderSet SortOrderSet = new SortOrderSet();
                // Ascending creation time, so older points are added to the queue first.
                SortOrderSet.SortOrders = new DS.SortOrder[1];
                SortOrderSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal; //TABLE_SORT_ASCEND;
                SortOrderSet.SortOrders[0].SortProperty.SetPropertyTag(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime);

                OID[] pointsIDs = _Obj.GetObjectsInContainers(null, resRes, SortOrderSet);
                if ((pointsIDs != null) &&
                     (pointsIDs.Length != 0)) {
                    int maxSize = 20; //[S:EDMS5-28153] Проблема - огромный кабинет /ANLNSH-I/--538; Исправить нужно установкой размерности 20
                    // Число выбираемых документов
                    //Получаем по 20 маршрутных точек за раз, чтобы не сильно грузить сервак
                    List<OID> pointsList = new List<OID>();
                    // Points are gathered and flushed every twenty. For example, 45 points become
                    // batches of 20, 20 and 5, and the last batch is handled after the loop.
                    for (int j = 0; j < pointsIDs.Length; j++) {
                        pointsList.Add(pointsIDs[j]);
                        if (pointsList.Count == maxSize) {
                            //Если точек на обработку оказалось достаточно
                            QueueRecord[] recs = _LoadRecords(pointsList.ToArray());
                            if ((recs != null) &&
                                 (recs.Length != 0)) {
                                recordsToSend.AddRange(recs);
                            }
                            pointsList.Clear();
                        }
                    }
                    if (pointsList.Count > 0) {
                        //Если точки еще остались
                        QueueRecord[] recs = _LoadRecords(pointsList.ToArray());
                        if ((recs != null) &&
                             (recs.Length != 0)) {
                            recordsToSend.AddRange(recs);
                        }
                        pointsList.Clear();
                    }
                }
            }

            TraceSources.Main.Instance.TraceInformation(String.Format("DeliveryQueue.Reloader finished, found {0} records for queue", recordsToSend.Count));
            // Returns null instead of an empty array, so callers must handle null.
            if (recordsToSend.Count == 0) {
                return null;
            }

            return recordsToSend.ToArray();
        }

        //Загрузка записей очереди для данных, вычитанных из Application Server
        private QueueRecord[] _LoadRecords(OID[] pointsIDs)
        {
            // Each entry of propsSet matches the point ID at the same index.
            var propsSet = _Obj.GetProperties(pointsIDs, _POINT_TAGS);
            var recordsToSend = new List<QueueRecord>();

            for (int i = 0; i < pointsIDs.Length; i++) {
                ObjectProperty[] prop = propsSet[i];
                // A point with no properties, or without the linked document at position 0, is
                // skipped.
                if ((prop != null) &&
                      TPropertyTagExtensions.IsEquals(prop[0].PropertyTag, RoutePoint.Attributes.LinkedDocument.Tag)) {
                    OID pointOID = pointsIDs[i];
                    OID documentOID = prop[0].Value.GetoidVal();
                    QueueRecord record = new QueueRecord(pointOID, documentOID);
                    recordsToSend.Add(record);
                }
            }

            // Returns null when no point in the batch had a linked document, and Load's null check
            // skips it.
            if (recordsToSend.Count == 0) {
                return null;
            }
            return recordsToSend.ToArray();
        }
    }
}
