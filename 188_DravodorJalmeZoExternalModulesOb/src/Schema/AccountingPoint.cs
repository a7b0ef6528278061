/*
 * Fixes the accounting-point category by a const name and an OID computed once during type
 * initialization; the attributes region is empty and instances hold nothing.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public class AccountingPoint
    {
        public AccountingPoint()
        {
        }


        public static class Category
        {
            public const string Name = "JalmeZo.Oblero.Accounting point";

            public static DS.OID ID = OID.FromString("00000004B207BD191DF04B65A68A7D3FA9261669");
        }

        #region Attributes
        #endregion Attributes
    }
}
