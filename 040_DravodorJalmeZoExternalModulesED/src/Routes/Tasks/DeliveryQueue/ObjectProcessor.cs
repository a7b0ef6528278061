/*
 * Handles one queued delivery. If the route point's flag still asks for processing, it adds the
 * point as a child of the document's EDMS_FIELD_DOCUMENT_EXECUTION attribute, traces that, and
 * then clears the flag through the flag manager.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TraceSources;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks.DeliveryQueue
{
	internal class ObjectProcessor : IQueueObjectProcessor
	{
		private IObjectDataManager _Obj;
		private IFlagManager _FlagManager;
		
		public ObjectProcessor(IObjectDataManager obj, IFlagManager flagManager)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
			_FlagManager = flagManager ?? throw new ArgumentNullException("flagManager");
		}
		
		public void ProcessObject(IQueueObject objectToProcess)
		{
			// Only QueueRecord objects are expected; any other queue object makes this cast throw.
			QueueRecord record = (QueueRecord)objectToProcess;
			if(_FlagManager.NeedToProcess(record.RoutePointID) == false) return;
			_Processing(record.RoutePointID, record.LinkedDocumentID);
			// The flag is cleared only after the link is added, so a throwing _Processing leaves
			// it set. A second record for the same point then finds no flag and is skipped.
			_FlagManager.MarkAsDone(record.RoutePointID);
		}
		
		private void _Processing(OID pointID, OID documentID)
		{
			_Obj.AddChild(documentID, DocumentWithTasksPanel.Attributes.EDMS_FIELD_DOCUMENT_EXECUTION.Tag, pointID);
			TraceSources.Main.Instance.TraceInformation("Link to point " + pointID.ToStringRepresentation() 
				+ " added to EDMS_FIELD_DOCUMENT_EXECUTION in document " + documentID.ToStringRepresentation());
		}
	}
}
