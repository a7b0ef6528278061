/*
 * Defines the document type extender category: its dotted name and OID, and the name, property tag
 * and OID of its single attribute. The using alias makes the bare name OID mean DS.OID for field
 * types, while parsing still names the Converters OID class in full.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.Schema
{
  public class DocumentTypeExtenderCategory
  {
    #region Constructor
    #endregion

    #region Properties
    public static class Category
    {
      public const string Name = "JalmeZo.Business logic.Document type extender category";
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004000DE586C4BA4A82A369CE63189DDD84");
    }

    public static class Attributes
    {
      public static class ExtenderAttrebutes
      {
        public static readonly string Name = "Extender attrebutes";
        public static readonly TPropertyTag Tag = PropertyTag.FromString("0x67021F00");
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000435F88CF106F64E5C86E725E22F20CEDB");
      }
    }

    #endregion
  }
}
