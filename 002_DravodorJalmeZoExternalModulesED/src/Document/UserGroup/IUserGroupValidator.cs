/*
 * Checks a user's right to send documents: a bool query and a void validation.
 */
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.UserGroup
{
    internal interface IUserGroupValidator
    {
        bool IsUserAllowedSendDocument(OID userID);

        void ValidateUserAllowedSendDocument(OID userID);
    }
}
