/*
 * Exposes read-only OIDs for a task's linked document, category and task type.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    internal interface ITaskProperties
    {
        DS.OID LinkedDocumentID { get; }
        DS.OID CategoryID { get; }
        DS.OID TaskTypeID { get; }
    }
}
