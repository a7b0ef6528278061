/*
 * Supplies the name and OID of a SEV category for sending a document as XML by mail. ID is a plain
 * static field and stays assignable after initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
    public static class SendDocumentAsXMLByMail
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Send document XML by Mailing";
            public static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000462880D8892484419AA09F854D8AB63D2");
        }
    }
}
