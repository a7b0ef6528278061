/*
 * File-name templates that each take one format argument, e.g.
 * string.Format(FILE_NAME_XML_ACK_REJECTED, "42") gives "ack.rejected.document.42.xml".
 */
namespace BrimeTro.ExternalModule.Internal
{
    public static class DocumentNamePattern
    {
        public const string FILE_NAME_XML = "document.{0}.xml";
        public const string FILE_NAME_XML_ACK = "ack.document.{0}.xml";

        public const string FILE_NAME_XML_ACK_DELIVERED = "ack.delivered.document.{0}.xml";
        public const string FILE_NAME_XML_ACK_ACCEPTED = "ack.accepted.document.{0}.xml";
        public const string FILE_NAME_XML_ACK_REJECTED = "ack.rejected.document.{0}.xml";
        public const string FILE_NAME_XML_ACK_REGISTERED = "ack.registered.document.{0}.xml";
    }
}
