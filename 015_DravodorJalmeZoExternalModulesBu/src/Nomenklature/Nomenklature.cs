/*
 * Declares the nomenclature schema constants: a dictionary and its object, a records storage,
 * folders, objects carrying a nomenclature, the nomenclature with its attributes, records, two
 * user groups and a dictionary view. Unlike the neighbouring schemas, most attributes here have
 * only a const name and a tag built by PropertyTag.FromUInt32 from a numeric literal, with no OID.
 * From RecordsStorage on, the nested holders are plain classes holding only static members.
 * RecordsStorage and DictionaryView put an object OID directly on the class, beside Category,
 * instead of under Objects.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature
{
  namespace Schema
  {
    public class Dictionary
    {
      #region Constructor

      #endregion

      #region Properties

      public static class Category
      {
        public const string Name = "JalmeZo.Business logic.Nomenclature.Dictionary";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004608F101076C045A393DE957A60501D29");
      }

      public static class Attributes
      {
        public static class Objects
        {
          public static readonly string Name = "Objects";
          /// <summary>
          /// This attribute is built like the other schemas' attributes, with its tag parsed from a
          /// string. It shares its tag with their Entries and Objects attributes.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x80591F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042EEFF93696BF4E85B5CA10A459215177");
        }
      }

      public static class Objects
      {
        public static readonly OID Dictionary = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000FC2BC5FDC61B4A93A760E8F8C7013250");
      }
      #endregion
    }

    public class RecordsStorage
    {
      #region Constructor

      #endregion

      #region Properties

      /// <summary>
      /// This object OID sits directly on RecordsStorage and differs from Category.OID just below.
      /// Use the one that matches what is being looked up.
      /// </summary>
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F9116C85D6C04F43AE8E5723B9D089FF");
      public class Category
      {
        public const string Name = "JalmeZo.Business logic.Nomenclature.Records storage";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A2812F64D0284ADF9EB2979A7D72EF4C");
      }

      public class Attributes
      {
        public class Records
        {
          public const string Name = "Records";

          /// <summary>
          /// The tag is passed to FromUInt32 as an unsigned literal, so no string is parsed. This
          /// attribute has a name and a tag but no OID.
          /// </summary>
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
        }
      }

      #endregion
    }

    public class Folder
    {
      #region Constructor

      #endregion

      #region Properties

      public class Category
      {
        public const string Name = "JalmeZo.Business logic.Nomenclature.Folder";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000448A697FE86F742B09BDCA3183FF67881");
      }

      public class Attributes
      {
        /// <summary>
        /// The class name Nomenklatures and its Name text Folders differ. Code refers to it by the
        /// class name, while the Name field reports Folders.
        /// </summary>
        public class Nomenklatures
        {
          public const string Name = "Folders";

          /// <summary>
          /// This tag differs from the Records tag above in only one digit, so keep the two apart
          /// when editing.
          /// </summary>
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x360E1F00);
        }
      }

      #endregion
    }

    public class ObjectWithNomenklature
    {
      #region Constructor

      #endregion

      #region Properties

      public class Category
      {
        public const string Name = "JalmeZo.Business logic.Nomenclature.Object with nomenclature";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000458BD66CAA3EB4A93B0B84ED8D683CC07");
      }
      public class Attributes
      {
        public class Folders
        {
          /// <summary>
          /// This has the same Name text as Folder.Attributes.Nomenklatures but a different tag, so
          /// the name alone does not identify the attribute.
          /// </summary>
          public const string Name = "Folders";

          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x66C71F00);
        }

      }

      #endregion
    }

    public class Nomenclature
    {
      #region Constructor

      #endregion

      #region Properties

      public class Category
      {
        public const string Name = "JalmeZo.Business logic.Nomenclature.Nomenclature";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A2EDF85E65F24707B05B9796A24B4FFE");
      }

      /// <summary>
      /// Each Nomenclature attribute carries only a const name and a tag. Lookups by OID have no
      /// value to use here.
      /// </summary>
      public class Attributes
      {
        public class Griph
        {
          public const string Name = "Griph";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5D12001E);
        }

        public class ArchiveStoringDate
        {
          public const string Name = "Archive storing date";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x592E0040);
        }

        public class EndingDate
        {
          public const string Name = "Ending date";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5E4B0040);
        }

        public class Index
        {
          public const string Name = "Index";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5DA8001E);
        }

        public class Repeatable
        {
          public const string Name = "Repeatable";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5DA9000B);
        }

        public class RequiresArchiveStoring
        {
          public const string Name = "Requires archive storing";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5DAA000B);
        }

        public class Note
        {
          public const string Name = "Note";
          /// <summary>
          /// This is the same value as the Note tag of a transfer journal Entry, written as a uint
          /// instead of a hex string.
          /// </summary>
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8065001E);
        }

        public class States
        {
          public const string Name = "States";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5DAF001E);
        }

        public class Lifetime
        {
          public const string Name = "Lifetime";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5DB0001E);
        }

        public class BeginningDate
        {
          public const string Name = "Beginning date";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5DB10040);
        }

        public class Department
        {
          public const string Name = "Department";
          /// <summary>
          /// This is the same tag value as the Department attribute of a transfer journal Entry.
          /// </summary>
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x34040F00);
        }

      }
      #endregion
    }

    public class Record
    {
      #region Constructor

      #endregion

      #region Properties

      public class Category
      {
        public const string Name = "JalmeZo.Business logic.Nomenclature.Record";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F3F6026A496A49A69E63B9BAC99D0492");
      }

      /// <summary>
      /// Like Nomenclature's attributes, Record's attributes have only a name and a tag.
      /// </summary>
      public class Attributes
      {
        public class Affair
        {
          public const string Name = "Affair";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x5D150F00);
        }

        public class Page
        {
          public const string Name = "Page";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x66C0001E);
        }

        public class Tome
        {
          public const string Name = "Tome";
          public static TPropertyTag Tag = PropertyTag.FromUInt32(0x66C1001E);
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
      /// The group OIDs are fields placed directly on Groups, without name strings, unlike the
      /// document signature groups, which pair each OID with a Name.
      /// </summary>
      public static readonly OID UserGroupOperators = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000499206A95122043EFB5FB5032F706D495");
      public static readonly OID UserGroupOperatorsInDepartment = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043C9644A2103A4962BAA3CC7854C81571");

      #endregion
    }
    public class DictionaryView
    {
      #region Constructor

      #endregion

      #region Properties
      /// <summary>
      /// This is the view dictionary's object OID, separate from the Category OID below.
      /// </summary>
      public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000C319BB22A1054C699B2EEAA7B4C8BCAA");

      public class Category
      {
        /// <summary>
        /// Name is an instance readonly field, not const or static, so it is read from a Category
        /// instance rather than from the type. Its dotted path is under Template views, not
        /// Nomenclature.
        /// </summary>
        public readonly string Name = "JalmeZo.Business logic.Template views.Dictionary of views";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000492DA90210E594478B05C8D4330F3AEF6");
      }

      #endregion
    }
  }

}
