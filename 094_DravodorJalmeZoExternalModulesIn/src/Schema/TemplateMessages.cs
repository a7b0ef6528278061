/*
 * Holds readonly identifiers of two template messages, one per nested class, each parsed by
 * OID.FromString on initialization; a string the converter rejects fails that class's
 * initialization.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using DS;
    using OID = DS.OID;

    public static class TemplateMessages
    {
        public static class ErorrAuhenticationMessage
        {
            public static readonly OID OID = ApplicationServer.Converters.OID.FromString("0000000018C3194E9E994DC3B82C6B4E627A4833");
        }

        public static class SuccessfulAuhenticationMessage
        {
            public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000003B43768450A64DEE939139FB891E5733");
        }
    }
}
