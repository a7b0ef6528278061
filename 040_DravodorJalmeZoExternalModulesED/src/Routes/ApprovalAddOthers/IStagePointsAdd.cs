/*
 * Declares placing newly created point IDs into the stage numbered stageWhereAdd, working on a map
 * from stage number to the set of points in that stage.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ApprovalAddOthers
{
	internal interface IStagePointsAdd
	{
		void AddPointsToStage (IObjectDataManager obj, OID[] createdPointIDs, int stageWhereAdd, Dictionary<int, OIDSet> stageToPoints);
	}
}
