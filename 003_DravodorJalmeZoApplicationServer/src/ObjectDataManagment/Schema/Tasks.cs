using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema
{
    /// <summary>
    /// Objects from wellknown objects dictionary
    /// </summary>
    public static class Tasks
    {
        /// <summary>
        /// Autoremove OID
        /// </summary>
        public static DS.OID DeleteAllDeferredObjectsTaskOID		                = OID.FromString("00000000F524D7A6555F436B933D48432AA1A376");

        /// <summary>
        /// Unlock AutoRemove OID
        /// </summary>
        public static DS.OID UnlockObjectsTaskOID                                  = OID.FromString("000000009FBC73518F304B69B427212CFE41EDD0");

        /// <summary>
        /// Delete Old messages from WasteBasket
        /// </summary>
        public static DS.OID DeletingOldMessagesFromWastebasketOID                 = OID.FromString("000000047EB15D6F4C3345C9906A011DE1B1AFB2");
    }
}
