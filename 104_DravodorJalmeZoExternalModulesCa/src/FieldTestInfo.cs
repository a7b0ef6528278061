/*
 * Serializable pair of a result field type and a DepensOn OID array.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields
{
    [Serializable]
    public class FieldTestInfo
    {
        public short ResultFieldType { get; set; }
        public DS.OID[] DepensOn { get; set; } 
    }
}
