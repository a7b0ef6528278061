using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Словарные.
    /// </summary>
    public static class Dictionaries
    {
        /// <summary>
        /// Категория "Вчасно словарь"
        /// </summary>
        public static DS.OID CategoryVchasnoDictionaryOID = OID.FromString("00000000269C33B863184EE9B93C889E25606E2A");
    }
}
