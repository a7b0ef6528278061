/*
 * Declares the category for objects with a department head and the tag of that single attribute.
 * Because the category's field is named ID, the converter's OID name needs no qualification here.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class ObjectWithDepartmentHead
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Object with department head";
            public static readonly DS.OID ID = OID.FromString("000000049CF09E62FC794296A44477DE09959986");
        }

        public static class Attributes
        {
            public static class DepartmentHead
            {
                
                public const string Name = "Department head";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x31BA0F00);
            }
        }
    }
}
