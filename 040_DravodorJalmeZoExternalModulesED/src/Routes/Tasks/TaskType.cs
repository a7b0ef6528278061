/*
 * Exposes attributes of a task type object, a Document subclass, as properties. Each getter builds
 * a new PropertiesRequest for a single attribute, so nothing is cached and every read goes to the
 * server. The two boolean getters return false when the attribute is missing. Subject reads
 * through the indexer and so expects its attribute to exist.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    using BusinessLogic.Routes.Schema;
    using Components;
    using DS;
    using EDMS.Schema.Documents.Task;
    using Interfaces;

    public class TaskType : Document
    {
        public TaskType(OID taskTypeID, ISession session) : base(taskTypeID, session) { }

        /// <summary>
        /// True only when the CloseInFactOfReportExecutor attribute exists and holds true. A
        /// missing attribute counts as false.
        /// </summary>
        public bool IsDocTypeAutoClose
        {
            get
            {
                var propertiesRequest = new PropertiesRequest(_ObjectID, _Session, new[] { Schema.PropertyTags.TaskSubsystem_TaskType.CloseInFactOfReportExecutor });
                ObjectProperty isClosed;
                var isClosedPropertyFound = propertiesRequest.TryGetPropertyValue(Schema.PropertyTags.TaskSubsystem_TaskType.CloseInFactOfReportExecutor, out isClosed);
                return isClosedPropertyFound && isClosed.Value.GetbVal();
            }
        }

        /// <summary>
        /// True only when the ShowLinkedDocument attribute exists and holds true. A missing
        /// attribute counts as false.
        /// </summary>
        public bool ShowLinkedDocument
        {
            get
            {
                var propertiesRequest = new PropertiesRequest(_ObjectID, _Session, new[] { Schema.PropertyTags.TaskSubsystem_TaskType.ShowLinkedDocument });
                ObjectProperty showLinkedDocument;
                var showLinkedDocumentPropertyFound = propertiesRequest.TryGetPropertyValue(Schema.PropertyTags.TaskSubsystem_TaskType.ShowLinkedDocument, out showLinkedDocument);
                return showLinkedDocumentPropertyFound && showLinkedDocument.Value.GetbVal();
            }
        }

        /// <summary>
        /// Reads PR_SUBJECT through the indexer without a presence check, unlike the boolean
        /// properties.
        /// </summary>
        public string Subject
        {
            get
            {
                var propertiesRequest = new PropertiesRequest(_ObjectID, _Session, new[] { Schema.PropertyTags.TaskSubsystem_TaskType.PR_SUBJECT });
                return propertiesRequest[Schema.PropertyTags.TaskSubsystem_TaskType.PR_SUBJECT].Value.GetstrVal();
            }
        }
    }
}
