/*
 * Creates one approval route point as a new child of the route's point list and returns its ID.
 * The caller supplies the document, route, author, executor, a name prefix, content text and a
 * date-correction pattern. The method adds the approval category, the task type, a composed
 * display name and a one-entry date-correction list.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;

using BasePropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ApprovalAddOthers
{
    internal class ApprovalPointCreator : IApprovalPointCreator
	{
        public DS.OID CreateApprovalPoint(IObjectDataManager obj, DS.OID documentID, DS.OID routeID, DS.OID authorID, DS.OID executorID, string approvalPointName, string content, string termPattern)
        {
            // Category and task type are fixed, so every point made here is an approval task.
            var approvalCatOID = Approval.EDMS_Approval.Category.OID;
            var docTypeVal = TaskType.Approval;

            // The name is the prefix, a dot and a space, then the executor's display name. For
            // example, prefix "Approval" and executor name "Executor" give "Approval. Executor".
            var propNameValue = string.Format("{0}. {1}", approvalPointName, obj.GetObjectDisplayName(executorID));

            var props = new List<DS.ObjectProperty>();
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(approvalCatOID, BasePropertyTags.ObjectCategoryOID));
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(propNameValue, BasePropertyTags.DisplayName));
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(documentID, RoutePoint.Attributes.LinkedDocument.Tag));
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(content, PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT));
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(executorID, PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR));
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(routeID, RoutePoint.Attributes.Route.Tag));
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(authorID, RoutePoint.Attributes.Author.Tag));
            if (!docTypeVal.IsEmptyOrUnspecified())
                props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(docTypeVal, PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE));

            var datePattern = termPattern;

            // A null, empty or whitespace-only pattern is replaced by a fixed default with 1
            // filled into its placeholder. Either way the stored date-correction list holds
            // exactly one entry.
            if (string.IsNullOrWhiteSpace(datePattern))
            {
                datePattern = string.Format("0x852A0040 0x50A20040 {0}.00:00:00 OnAfterPointsStarted", 1);
            }
            props.Add(ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(new[] { datePattern }, PropertyTags.EDMS_Routes_BasePoint.DateCorrections));

            // The point is created under the route's RoutePoints attribute but is not linked to
            // any other point here; the caller adds the NextRoutePoints links.
            return obj.CreateObject(routeID, Route.Attributes.RoutePoints.Tag, props.ToArray());
        }
	}//~ApprovalPointCreator
}
