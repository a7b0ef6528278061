/*
 * Declares the schema constants for the documents transfer journal: entry storage, journal entry,
 * documents carrying a journal, settings, document type, the document type list and one operators
 * group. Each class exposes a Category with a dotted name and OID. Where present, Attributes gives
 * each attribute a name, tag and OID, and Objects gives OIDs of single objects. The alias binds
 * OID to DS.OID, because the imported Converters namespace also has an OID class. That class is
 * still named in full where strings are parsed.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsTransferJournal
{
  namespace Schema
  {
    public class EntryStorage
    {
      public static class Category
      {
        public const string Name = "JalmeZo.Business logic.Documents transfer journal.Entry storage";
        /// <summary>
        /// This is the category's OID. The Objects.EntryStorage value below is a separate OID and
        /// is not interchangeable with it.
        /// </summary>
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FB3788EBF39C4BB895C354FA616DDDAD");
      }

      public static class Attributes
      {
        public static class Entries
        {
          public static readonly string Name = "Entries";
          /// <summary>
          /// This is the same tag string as SignaturesStorage.Entries in the signature schema, but
          /// with a different OID, so code keyed on the tag alone sees one attribute for both.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x80591F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E3CC1708E7B844F09856F03A34521B8E");
        }
      }

      public static class Objects
      {
        /// <summary>
        /// A single named object OID, kept under Objects so it stays separate from the category and
        /// attribute OIDs.
        /// </summary>
        public static readonly OID EntryStorage = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000B49A0FE789A04D798DE05124D0D4EAC3");
      }
    }

    public class Entry
    {
      #region Constructor

      #endregion

      #region Properties

      public static class Category
      {
        public const string Name = "JalmeZo.Business logic.Documents transfer journal.Entry";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045783B6391B654B8BA3FFE669D85AC91D");
      }

      public static class Attributes
      {
        public static class AcquireDate
        {
          public static readonly string Name = "Acquire date";
          /// <summary>
          /// The AcquireDate and ReturnDate tag strings differ in only one digit. When editing,
          /// keep each tag next to its own name and OID.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x66740040");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E21892453ACA41D78FD7DC8E04A8324D");
        }

        public static class ReturnDate
        {
          public static readonly string Name = "Return date";
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x66750040");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ABEE35AEEB7C4840B5A07044FFFBAEBF");
        }

        public static class RecieverEmployee
        {
          /// <summary>
          /// The Name string keeps the spelling Reciever, as the class name does. Any code
          /// comparing by name has to use this exact text.
          /// </summary>
          public static readonly string Name = "Reciever employee";
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x50A10F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042958BE92521944FC843ED686B167BB16");
        }

        public static class SenderEmployee
        {
          public static readonly string Name = "Sender employee";
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x50870F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D772B8A7942E4D06B38159346B67D65D");
        }

        public static class Note
        {
          public static readonly string Name = "Note";
          /// <summary>
          /// This tag value matches Nomenclature.Attributes.Note in the nomenclature schema, which
          /// builds it with FromUInt32 instead of FromString.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8065001E");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B2C9C515FEFE4B4DA2C300BA03F1EBAA");
        }

        public static class DocumentType
        {
          public static readonly string Name = "Document type";
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x66760F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048896D3A0C400466997FE8E946A43BAE5");
        }

        public static class Document
        {
          public static readonly string Name = "Document";
          /// <summary>
          /// The tag string is shared with Signature.Attributes.Document in the signature schema.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x667A0F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000047129C97AEDAA4001A1EA726766DC30C1");
        }

        public static class Department
        {
          public static readonly string Name = "Department";
          /// <summary>
          /// This tag value equals that of Nomenclature.Attributes.Department in the nomenclature
          /// schema.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x34040F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FC76218E8AA14548A157414428D95058");
        }

        public static class LocationAsText
        {
          public static readonly string Name = "Location as text";
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x667B001E");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000424480F3C179145518F50EC27168A0D08");
        }

      }
      #endregion

    }

    public class DocumentsWithTransferJournal
    {
      #region Constructor

      #endregion

      #region Properties

      public static class Category
      {
        public const string Name = "JalmeZo.Business logic.Documents transfer journal.Documents with transfer journal";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042699D22C22BA425C9FA183D7E23C681D");
      }

      public static class Attributes
      {
        public static class TransferJournal
        {
          public static readonly string Name = "Transfer journal";
          /// <summary>
          /// TransferJournal is the only attribute declared for this category.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x66791F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042F20893588E14CC98C35CBD6D7DCCD8E");
        }
      }
      #endregion
    }

    public class Settings
    {
      #region Constructor

      #endregion

      #region Properties

      public static class Category
      {
        public const string Name = "JalmeZo.Business logic.Documents transfer journal.Settings";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E2A7C2A2F4594608915AEE98ADC8EE3B");
      }

      public static class Attributes
      {
        /// <summary>
        /// Settings.Attributes.Objects and Settings.Objects share the short name Objects at
        /// different nesting levels. Code must qualify through Attributes to reach this one.
        /// </summary>
        public static class Objects
        {
          public static readonly string Name = "Objects";
          /// <summary>
          /// This reuses the tag string of EntryStorage.Attributes.Entries above, with its own OID.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x80591F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004568B937031964D7E84C496BDF479324E");
        }
      }

      public static class Objects
      {
        /// <summary>
        /// Reached as Settings.Objects.DocumentsTransferJournalSettings, distinct from the
        /// attribute class of the same short name above.
        /// </summary>
        public static readonly OID DocumentsTransferJournalSettings = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000FC75928659B94351B06899C5F4005F51");
      }

      #endregion


    }

    public class DocumentType
    {
      #region Constructor
      public DocumentType()
      {
      }

      #endregion

      #region Properties

      public static class Category
      {
        public const string Name = "JalmeZo.Business logic.Documents transfer journal.Document type";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000443F3C3BD4424423F826F43079EFF114B");
      }

      public static class Objects
      {
        /// <summary>
        /// Copy and Original are the two document type objects declared here. Each is only an OID,
        /// with no name string.
        /// </summary>
        public static readonly OID Copy = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000DF2F1AA962FD4FD9B236015E3302ADB7");
        public static readonly OID Original = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000007E9C9951D8BA4C97A1DB1528F4E3C591");
      }

      #endregion
    }

    /// <summary>
    /// Internal, so only code in the same assembly can reach these constants, unlike the public
    /// classes around it.
    /// </summary>
    internal class DocumentTypes
    {
      #region Constructor
      public DocumentTypes()
      {
      }

      #endregion

      #region Properties

      public static class Category
      {
        public const string Name = "JalmeZo.Business logic.Documents transfer journal.Document types";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FB4C8AA16E464956AA6EDE073567BE31");
      }

      public static class Attributes
      {
        public static class Documents
        {
          public static readonly string Name = "Documents";
          /// <summary>
          /// This tag string equals the RecordsStorage.Attributes.Records tag in the nomenclature
          /// schema, which builds it with FromUInt32.
          /// </summary>
          public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x360F1F00");
          public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EAAC7B68481D4335A5BB6C83291F470D");
        }
      }

      #endregion
    }

    /// <summary>
    /// Several schemas each declare their own Groups class, so the namespace in use decides which
    /// one an unqualified Groups refers to.
    /// </summary>
    public class Groups
    {
      #region Constructor

      public Groups()
      {
      }

      #endregion

      #region Properties

      public static class DocumentsTransferJournalOperators
      {
        public const string Name = "Documents transfer journal operators";
        public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000006B0CFCB9541249AD8735851F836B0A9C");
      }

      #endregion
    }
  }
}
