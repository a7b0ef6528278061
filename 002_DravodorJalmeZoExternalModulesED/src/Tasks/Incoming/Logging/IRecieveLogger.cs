/*
 * Logs a receive exchange for a department: the JSON request and response plus the documents
 * involved.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Logging
{
    internal interface IRecieveLogger
    {
        void Log(IDepartmentInfo department, string jsonRequest, string jsonResponse, Core.Document[] documents);
    }
}
