/*
 * Describes a user by the IDs and names of the user, department and position, plus a description
 * and a category, all fixed at construction, together with an online flag.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
    [Serializable]
    public class UserInfo
    {
        public UserInfo(OID userOID, OID userDepartmentOID, string name, OID positionOID, string description, 
            string positionName, string userDepartmentName, OID categoryID, Boolean userOnline)
        {
            UserOID = userOID;
            UserDepartmentOID = userDepartmentOID;
            Name = name;
            PositionOID = positionOID;
            Description = description;
            PositionName = positionName;
            UserDepartmentName = userDepartmentName;
            CategoryID = categoryID;
            UserOnline = userOnline;
        }

        public OID UserOID { get; private set; }

        public OID UserDepartmentOID { get; private set; }

        public OID PositionOID { get; private set; }

        public string Name { get; private set; }

        public String Description { get; private set; }

        public String PositionName { get; private set; }

        public String UserDepartmentName { get; private set; }

        public OID CategoryID { get; private set; }

        /// <summary>
        /// This is the only property with a public setter, so the online state can change on an
        /// existing instance while every other value stays as constructed.
        /// </summary>
        public Boolean UserOnline { get; set; }
    }
}
