/*
 * Builds a Kvt as raw bytes from an incoming EDI document, the department, a KvtTypes value and
 * reject text.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Kvt
{
    internal interface IKvtMaker
    {
        byte[] MakeKvt(IncomingFromEDIDocument docInfo, IDepartmentInfo depInfo, KvtTypes kvtType, string rejectText);
    }
}
