/*
 * Checks whether a user belongs to the EDI operators group. The Validate method turns a negative
 * answer into a JalmeZoException with a resource message.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.UserGroup
{
    class UserGroupValidator : IUserGroupValidator
    {
        private IUserManagment _UserManagment;
        public UserGroupValidator(IUserManagment userManagment)
        {
            _UserManagment = userManagment ?? throw new ArgumentNullException("userManagment");
        }

        public bool IsUserAllowedSendDocument(DS.OID userID)
        {
            // Empty identifiers throw here instead of returning false, and the Validate method
            // inherits this.
            if (userID.IsEmptyOrUnspecified())
                throw new ArgumentException("userID", "userID");

            return _UserManagment.IsUserInGroup(userID, Groups.EDIOperators);
        }

        /// <summary>
        /// Throws instead of returning a value, for callers that must stop when permission is
        /// missing.
        /// </summary>
        public void ValidateUserAllowedSendDocument(DS.OID userID)
        {
            if (IsUserAllowedSendDocument(userID)==false)
                throw new JalmeZoException(Resource.EDIOperatorsGroupRequired);
        }
    }
}
