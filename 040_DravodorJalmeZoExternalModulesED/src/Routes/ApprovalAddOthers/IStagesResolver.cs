/*
 * Declares turning a map from each point to its set of next points into a map from stage number to
 * that stage's points.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ApprovalAddOthers
{
	internal interface IStagesResolver
	{
		Dictionary<int, OIDSet> GetStages (Dictionary<OID, OIDSet> pointNextStruct);
	}
}
