/*
 * Declares fixed identifiers for the document signature schema. For each schema class, Category
 * holds its dotted name and OID, and Attributes holds each attribute's name, property tag and OID.
 * Objects and Groups hold the OIDs of single objects and user groups. The only state is these
 * static values. Every OID and tag here is parsed from a string by the Converters classes once,
 * when its enclosing static class is first initialized, so callers only read fields and need no
 * call order.
 */
using System.Collections.Generic;
using DS;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentSignature.Schema
{
  public class Dictionary
  {
    public static class Category
    {
      /// <summary>
      /// Category names are const, so the string is copied into each calling assembly at compile
      /// time. Changing it means rebuilding those callers, unlike the static readonly attribute
      /// names below.
      /// </summary>
      public const string Name = "JalmeZo.Business logic.Document signature.Dictionary";
      /// <summary>
      /// The OID is parsed in a static field initializer. If FromString throws for this string, the
      /// first access to Category fails with a TypeInitializationException rather than failing
      /// earlier.
      /// </summary>
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000475DBA22868944D06AADBB199A936392A");
    }

    public static class Objects
    {
      /// <summary>
      /// Object OIDs are kept under Objects, apart from Category.OID, so the dictionary object and
      /// its category are looked up with different values.
      /// </summary>
      public static readonly OID Dictionary = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000972C846C8D704BD0B9B7F0838C1FE975");
    }
  }

  public class DocumentWithSignature
  {
    #region Constructor

    #endregion

    #region Properties

    public static class Category
    {
      public const string Name = "JalmeZo.Business logic.Document signature.Document";
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043D5A5A7C6B694021931F3C96ECB50B98");
    }

    public static class Attributes
    {
      /// <summary>
      /// One attribute's Name, Tag and OID are grouped together, so a caller can address the same
      /// attribute in whichever of the three forms an API takes.
      /// </summary>
      public static class DocumentSignatures
      {
        /// <summary>
        /// Attribute names are static readonly and read at run time, so an edit here reaches
        /// callers without rebuilding them, unlike the const category names.
        /// </summary>
        public static readonly string Name = "Document signatures";
        public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x61001F00");
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FF090721381A47E282F502DAA699D6DD");
      }
    }

    #endregion
  }

  public class SignaturesStorage
  {
    #region Constructor

    #endregion

    #region Properties

    public static class Category
    {
      public const string Name = "JalmeZo.Business logic.Document signature.Signatures storage";
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000047DB57C28F09F4911B62601A5683B7698");
    }

    public static class Attributes
    {
      public static class Entries
      {
        public static readonly string Name = "Entries";
        /// <summary>
        /// The same tag string is used by EntryStorage.Entries, Settings.Objects and the
        /// nomenclature Dictionary.Objects attribute, and each has its own OID. Matching on the tag
        /// alone cannot tell these apart.
        /// </summary>
        public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x80591F00");
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DC0A1CAD01F14FE68167F64E34613A28");
      }
    }

    public static class Objects
    {
      public static readonly OID EntryStorage = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F0DCEF2517B84B00AA35E78D6E4D976C");
    }

    #endregion
  }

  public class Signature
  {
    #region Consructor

    public Signature()
    {
    }

    #endregion

    #region Properties

    public static class Category
    {
      public const string Name = "JalmeZo.Business logic.Document signature.Signature";
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000459A64B9B31FE4B3D997C3CFF13A8DB9B");
    }

    public static class Attributes
    {
      public static class SignatureAuthor
      {
        public static readonly string Name = "Signature author";
        public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x50B30F00");
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004233C2ED65A044189AB268456955AD85B");

      }

      public static class SignatureDate
      {
        public static readonly string Name = "Signature date";
        public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x51060040");
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042F7807E7E88A4621B76CDDEEEE6409E7");
      }

      public static class Document
      {
        public static readonly string Name = "Document";
        /// <summary>
        /// This tag string is shared with the Document attribute of a transfer journal Entry, while
        /// the two OIDs differ.
        /// </summary>
        public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x667A0F00");
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000047DCD0EF4C7E64F5994FF7D7CE2E24987");
      }
    }

    #endregion

  }

  public class Groups
  {
    #region Constructor

    public Groups()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Each group pairs a display name with an OID. The groups have no Category, tags or
    /// attributes.
    /// </summary>
    public static class DocumentsSignatureOperators
    {
      public const string Name = "Documents signature operators";
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000087E3AC6A3AD545AA99F48AA0FDE60AAF");
    }

    public static class AuthorityDocumentsSign
    {
      public const string Name = "Authority to sign documents";
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F7EA4B2FFE1841D7B2D59EF8A40D979B");
    }

    #endregion
  }
}
