using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Группы.
    /// </summary>
    public static class Groups
    {
        /// <summary>
        /// Группа "Вчасно: Операторы".
        /// </summary>
        public static readonly DS.OID VchasnoOperators = OID.FromString("000000006346E89EACA84AF0AF405D91D311142B");
    }
}
