/*
 * Declares one call that creates an approval point for a document's route from an author,
 * executor, name, content and term pattern, returning the new point's OID.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ApprovalAddOthers
{
	internal interface IApprovalPointCreator
	{
		OID CreateApprovalPoint (IObjectDataManager obj, OID documentID, OID routeID,
				OID authorID, OID executorID,
				String approvalPointName, String content, String termPattern);
	}
}
