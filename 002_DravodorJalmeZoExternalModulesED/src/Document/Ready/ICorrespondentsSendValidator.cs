/*
 * Resolves, for one document OID, the correspondents to send to together with the send mode,
 * returned as CorrespondentsForSendInfo.
 */
using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.UserGroup;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Ready
{
    internal interface ICorrespondentsSendValidator
    {
        CorrespondentsForSendInfo GetCorrespondentsAndSendMode(OID documentID);
    }
}
