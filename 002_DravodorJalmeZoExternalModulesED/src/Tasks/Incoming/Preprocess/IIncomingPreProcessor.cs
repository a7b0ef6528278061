/*
 * Has the same Process signature as IProcessor, taking creds, department, document and version and
 * returning a response version through an out parameter.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Preprocess
{
    internal interface IIncomingPreProcessor
    {
        void Process(DepartmentCreds creds, IDepartmentInfo departmentInfo, Core.Document document, long docVer, out long responseDocVer);
    }
}
