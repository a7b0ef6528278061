/*
 * Holds descriptive data about one actor in public mutable fields: its id, category id, department
 * id, name, description and a disabled flag. The constructor only copies each argument into the
 * field with the same name and makes no null or empty checks.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
    #region Using Directives


    using System;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;



    #endregion

    internal class ActorsInfo
    {
        public DS.OID OId;
        public DS.OID CategoryOId;
        public DS.OID DepartmentOID;
        public String Name;
        public String Description;
        public Boolean Disabled;

        public ActorsInfo(
            DS.OID OId,
            DS.OID CategoryOId,
            DS.OID DepartmentOID,
            String Name,
            String Description,
            Boolean Disabled)
        {
            this.OId = OId;
            this.CategoryOId = CategoryOId;
            this.DepartmentOID = DepartmentOID;
            this.Name = Name;
            this.Description = Description;
            this.Disabled = Disabled;
        }
    }
}
