/*
 * Links newly created route points into a route that has already been split into numbered stages.
 * The points of the stage before the target stage get the new points as successors. When the
 * target stage exists, the new points in turn get the points of the stage after it. Existing links
 * are never removed, and _AddNextPointsTo batches each linking step into one AddChildren call.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ApprovalAddOthers
{
    internal class StagePointsAdd : IStagePointsAdd
    {
        public void AddPointsToStage(IObjectDataManager obj, DS.OID[] createdPointIDs, int stageWhereAdd,
                                     Dictionary<int, OIDSet> stageToPoints)
        {
            OIDSet currentStage;
            // A target stage that does not exist is treated as a new last stage, so only the
            // previous stage is linked. For example, with stages 0 to 2 and target 3, stage 2's
            // points get the new points. If the previous stage is missing too, ArgumentException
            // is thrown.
            if (!stageToPoints.TryGetValue(stageWhereAdd, out currentStage))
            {
                //insert new stage point between stages
                //update pack of next points
                var prevStage = stageWhereAdd - 1;
                OIDSet prevStageObjects;
                if (!stageToPoints.TryGetValue(prevStage, out prevStageObjects))
                {
                    throw new ArgumentException(string.Format("Stage stageWhereAdd={0} not correct, prev stage not found in set", stageWhereAdd));
                }
                _AddNextPointsTo(obj, prevStageObjects.ToArray(), createdPointIDs);
                return;
            }
            //add to prev stage
            var prevPointStage = stageWhereAdd - 1;
            // Target stage 0 has no previous stage, so the new points get no incoming link.
            if (prevPointStage >= 0)
            {
                var prevPoints = stageToPoints[prevPointStage];
                _AddNextPointsTo(obj, prevPoints.ToArray(), createdPointIDs);
            }

            //add to next points prev point
            var nexPointStage = stageWhereAdd + 1;
            OIDSet nextStages;
            if (stageToPoints.TryGetValue(nexPointStage, out nextStages))
            {
                if (nextStages != null && nextStages.Count > 0)
                {
                    // This is skipped when the target is the last stage, which leaves the new
                    // points without successors.
                    _AddNextPointsTo(obj, createdPointIDs, nextStages.ToArray());
                }
            }
        }

        /// <summary>
        /// Every parent receives the same array under NextRoutePoints, and entry i of the lists
        /// belongs to parentPointIDs[i].
        /// </summary>
        private void _AddNextPointsTo(IObjectDataManager obj, DS.OID[] parentPointIDs, DS.OID[] addToNextIDs)
        {
            var tags = new List<DS.TPropertyTag[]>();
            var tagValues = new List<DS.OID[][]>();
            for (var i = 0; i < parentPointIDs.Length; ++i)
            {
                tags.Add(new[] { RoutePoint.Attributes.NextRoutePoints.Tag });
                tagValues.Add(new[] { addToNextIDs });
            }
            obj.AddChildren(parentPointIDs, tags.ToArray(), tagValues.ToArray());
        }
    }
}
