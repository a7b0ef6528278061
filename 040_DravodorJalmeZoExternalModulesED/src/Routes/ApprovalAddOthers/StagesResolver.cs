/*
 * Numbers the points of a route into stages by walking backwards from its end points. Points with
 * no next points form the last stage, the points leading to any of them form the stage before, and
 * so on until no predecessors remain. The stages are then renumbered so that 0 is the first stage.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ApprovalAddOthers
{
    internal class StagesResolver : IStagesResolver
    {
        public Dictionary<int, OIDSet> GetStages(Dictionary<DS.OID, OIDSet> pointNextStruct)
        {
            // A null or empty next set marks an end point.
            var freeNextPoints = new OIDSet();
            foreach (var point in pointNextStruct)
            {
                var key = point.Key;
                var value = point.Value;
                if (value == null || value.Count == 0)
                {
                    freeNextPoints.Add(key);
                }
            }
            var bottonDesk = new Dictionary<int, OIDSet>();

            var currentDesk = 0;
            // Each pass replaces the current set with its predecessors. A point reached by paths
            // of different lengths therefore appears in more than one stage.
            for (var currentPointsStage = freeNextPoints; currentPointsStage != null && currentPointsStage.Count > 0; currentPointsStage = _GetPrevPoints(pointNextStruct, currentPointsStage))
            {
                bottonDesk[currentDesk] = currentPointsStage;
                currentDesk++;
            }

            var result = new Dictionary<int, OIDSet>();
            // Reverses the numbering. For A -> B -> C the loop above stores 0:{C}, 1:{B}, 2:{A},
            // and with currentDesk 3 this becomes 0:{A}, 1:{B}, 2:{C}.
            for (var i = 0; i < currentDesk; ++i)
            {
                var deskIndex = currentDesk - i - 1;
                var oidSet = bottonDesk[i];
                result[deskIndex] = oidSet;
            }
            return result;
        }

        /// <summary>
        /// Collects every point whose next set contains any of the given points, ignoring a point
        /// that links to itself. It returns null when nothing is found, which ends the loop in
        /// GetStages.
        /// </summary>
        private OIDSet _GetPrevPoints(Dictionary<DS.OID, OIDSet> pointNextStruct, OIDSet points)
        {
            if (points == null || points.Count == 0)
                return null;

            OIDSet result = null;
            foreach (var point in points)
            {
                DS.OID pointOID = point.Key;
                foreach (var next in pointNextStruct)
                {
                    var itemOid = next.Key;
                    if (DS.OIDExtensions.IsEquals(itemOid, pointOID))
                        continue; //skip this point

                    var nextPoints = next.Value;
                    if (nextPoints != null)
                    {
                        if (nextPoints.Count > 0 && nextPoints.ContainsKey(pointOID))
                        {
                            if (result == null)
                                result = new OIDSet();
                            result.Add(itemOid);
                        }
                    }
                }
            }
            return result;
        }
    }
}
