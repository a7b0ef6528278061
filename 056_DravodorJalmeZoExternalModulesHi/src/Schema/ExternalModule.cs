using System;

namespace Dravodor.JalmeZo.ExternalModules.History.Schema
{
    /// <summary>
    /// Encapsulates constant information about the module itself.
    /// </summary>
    public static class ExternalModule
    {
        /// <summary>
        /// The name of the internal history module.
        /// </summary>
        public static readonly String
            Name = "History";
    }

    /// <summary>
    /// Operators group
    /// </summary>
    public static class OperatorsGroup
    {
        /// <summary>
        /// The object identifier of this operators group
        /// </summary>
        public static readonly DS.OID
            OID = ApplicationServer.Converters.OID.FromString(
                "000000004EFE7C65F3224EF9999FF737732A4AE6");
    }
}
