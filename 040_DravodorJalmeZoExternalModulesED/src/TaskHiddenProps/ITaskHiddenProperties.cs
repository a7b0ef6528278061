/*
 * Retrieves hidden task properties as ObjectProperty values for a document OID.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.TaskHiddenProps
{
    internal interface ITaskHiddenProperties
    {
        DS.ObjectProperty[] GetTaskHiddenDocumentProperties(DS.OID documentID);
    }
}
