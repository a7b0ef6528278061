/*
 * Two ITaskProperties sources. TaskPropsDirect reads a stored task's executor, co-executors,
 * linked document, category and type through one PropertiesRequest. TaskPropsReq only holds values
 * the caller supplies, such as a route point's arguments during delivery. TaskPropsDirect also
 * serves as the ITaskExecutors source for TaskExecutors.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal class TaskPropsDirect : ITaskExecutors, ITaskProperties
    {
        OID _TaskID;
        IObjectDataManager _Obj;
        PropertiesRequest _Req;
        public TaskPropsDirect(OID taskID, IObjectDataManager obj)
        {
            _TaskID = taskID;
            _Obj = obj ?? throw new System.ArgumentNullException("obj");
            // The request is built for the tag list in _Tags, and every getter below reads one of
            // those tags.
            _Req = new PropertiesRequest(_TaskID, _Obj, _Tags);
        }

        public OID[] CoExecutors
        {
            get
            {
                OID[] dest;
                _Req.TryGetValue(RoutePoint.Attributes.Executors.Tag, out dest);
                return dest;
            }
        }

        public OID Executor
        {
            get { return _Req.GetValueOID(CA_Task.EDMS_FIELD_EXECUTOR); }
        }

        public OID LinkedDocumentID
        {
            get { return _Req.GetValueOID(CA_Task.EDMS_FIELD_LINKED_DOCUMENT); }
        }

        public OID CategoryID
        {
            get { return _Req.GetValueOID(PropertyTags.ObjectCategoryOID); }
        }

        public OID TaskTypeID
        {
            get { return _Req.GetValueOID(CA_Task.EDMS_FIELD_DOC_TYPE); }
        }

        /// <summary>
        /// Any tag a getter reads must be listed here.
        /// </summary>
        static TPropertyTag[] _Tags = new[] {
            CA_Task.EDMS_FIELD_EXECUTOR,
            RoutePoint.Attributes.Executors.Tag,
            CA_Task.EDMS_FIELD_LINKED_DOCUMENT,
            PropertyTags.ObjectCategoryOID,
            CA_Task.EDMS_FIELD_DOC_TYPE,
        };
    }

    internal class TaskPropsReq : ITaskProperties
    {
        /// <summary>
        /// The values are fixed at construction, and the private setters keep them read-only.
        /// </summary>
        public TaskPropsReq(OID taskCategoryID, OID linkedDocumentID, OID taskTypeID)
        {
            CategoryID = taskCategoryID;
            LinkedDocumentID = linkedDocumentID;
            TaskTypeID = taskTypeID;
        }

        public OID LinkedDocumentID
        {
            get; private set;
        }

        public OID CategoryID
        {
            get; private set;
        }

        public OID TaskTypeID
        {
            get;
            private set;
        }
    }
}
