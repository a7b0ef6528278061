/*
 * Records a user OID with the local time the record was made, plus a settable OID of an added
 * department.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.FoldersUpdate
{
    internal class UserOperation
    {
        public UserOperation(OID userID)
        {
            this.UserID = userID;
            this.Created = DateTime.Now;
        }

        public DateTime Created { get; private set; }
        public OID UserID { get; private set; }
        public OID AddedDepartmentID { get; set; }
    }
}
