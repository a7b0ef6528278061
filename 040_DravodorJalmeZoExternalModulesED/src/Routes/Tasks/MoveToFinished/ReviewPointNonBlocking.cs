/*
 * Reads two properties of a route point, the waiting-for-executor-report flag and the finish date,
 * to decide whether an examine date should be set and whether the point should be moved to
 * finished. The first answer is the return value and the second comes back through the out
 * parameter.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.MoveToFinished
{
    /// <summary>
    /// Неблокирующая точка рассмотрения, передачу в архив выполняет внешний модуль
    /// </summary>
    class ReviewPointNonBlocking : IReviewPointNonBlocking
    {
        ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
        
        public ReviewPointNonBlocking(ApplicationServer.ObjectDataManagment.IObjectDataManager obj)
        {
            this._Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        public bool NeedSetExamineDate(DS.OID taskPointID, out bool needMoveToFinished)
        {
            needMoveToFinished = false;

            DS.ObjectProperty[] props = this._Obj.GetProperties(taskPointID, new DS.TPropertyTag[] { ExaminationPoint.Attributes.WaitingForExecutorReport.Tag, BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag });

            bool waitReport = false;

            if (props == null || props.Length == 0)
            {
                return false;
            }

            // Results are matched by position: the flag must be the first entry, and the finish
            // date only counts when it is the second entry. When the first entry is not the flag,
            // both answers stay false.
            if (props[0].PropertyTag.IsEquals(ExaminationPoint.Attributes.WaitingForExecutorReport.Tag))
            {
                waitReport = props[0].Value.GetbVal();
                if (props.Length > 1 && props[1].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag))
                {
                    needMoveToFinished = true;
                }
            }

            return waitReport;
        }
    }
}
