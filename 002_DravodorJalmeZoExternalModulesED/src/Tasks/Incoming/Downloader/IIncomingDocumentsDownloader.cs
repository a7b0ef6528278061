/*
 * Runs an incoming-documents download for one department, taking priority records for ack with
 * their unique names, and returns DocumentsForDepartment.
 */
using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal interface IIncomingDocumentsDownloader
    {
        DocumentsForDepartment Perform(IDepartmentInfo department, RecordWithUniq[] priorityRecordsForAck);
    }
}
