/*
 * Pairs a category name string with an OID built from a fixed hex string; no attributes are
 * declared, and instances carry no state.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Interfaces.Schema
{
    public class SelectContract
    {
        public SelectContract()
        {
        }



        public static class Category
        {
            public const string Name = "JalmeZo.Oblero.Select contract command";

            public static DS.OID ID = OID.FromString("000000048008E13E4C844879A33A6DECAB763D32");
        }

        #region Attributes
        #endregion Attributes
    }

}
