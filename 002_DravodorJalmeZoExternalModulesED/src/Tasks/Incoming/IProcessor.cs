/*
 * Processes one incoming Core.Document for a department using its creds, taking the current
 * document version and returning a response version through an out parameter.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming
{
    internal interface IProcessor
    {
        void Process(DepartmentCreds creds, IDepartmentInfo departmentInfo, Core.Document document, long docVer, out long responseDocVer);
    }
}
