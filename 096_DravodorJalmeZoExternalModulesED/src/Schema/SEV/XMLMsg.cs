/*
 * Groups fixed identifiers for an XML message category and its attributes. Each nested attribute
 * class pairs a property tag, built from a 32-bit constant, with its display name. Each nested
 * class sets its values in static initializers the first time it is used, and callers read them by
 * path, such as XMLMsg.Attributes.msg_id.Tag.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
  public static class XMLMsg
  {
    public static class Category
    {
      public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D827BA4F80884C83BD7FE082717B62EC");
      /// <summary>
      /// Being const, Name is copied into calling assemblies at compile time, so changing it
      /// requires rebuilding those callers.
      /// </summary>
      public const string Name = "JalmeZo.EDMS.XML document export";
    }

    public static class Attributes
    {
      public static class Acknowledgements
      {
        /// <summary>
        /// This tag ends in 1F00, while the other attribute tags all end in 001E.
        /// </summary>
        public static TPropertyTag Tag = PropertyTag.FromUInt32(0x803E1F00);
        public const string Name = "Acknowledgements";
      }

      public static class msg_id
      {
        public static TPropertyTag Tag = PropertyTag.FromUInt32(0xA14C001E);
        public const string Name = "XML_msg_id";
      }

      public static class document_id
      {
        public static TPropertyTag Tag = PropertyTag.FromUInt32(0xA14D001E);
        public const string Name = "XML_document_id";
      }

      public static class AcknowledgementAddress
      {
        public static TPropertyTag Tag = PropertyTag.FromUInt32(0xA14E001E);
        public const string Name = "Acknowledgement address";
      }

      public static class msg_acknow
      {
        public static TPropertyTag Tag = PropertyTag.FromUInt32(0xA14F001E);
        public const string Name = "XML_msg_acknow";
      }

      public static class to_org_id
      {
        public static TPropertyTag Tag = PropertyTag.FromUInt32(0xA151001E);
        public const string Name = "XML_to_org_id";
      }

      public static class to_org_name
      {
        public static TPropertyTag Tag = PropertyTag.FromUInt32(0xA152001E);
        public const string Name = "XML_to_org_name";
      }
    }
  }
}
