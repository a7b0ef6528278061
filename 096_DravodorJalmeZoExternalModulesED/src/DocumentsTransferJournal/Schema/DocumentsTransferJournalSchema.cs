/*
 * Defines the fixed schema of the documents transfer journal. It covers categories for documents
 * that carry a journal, document types, journal entries, the entry storage and the settings, plus
 * an operators group. Each class nests a Category with its Name and OID, and may add an Objects
 * class with OIDs of well-known objects. It may also add an Attributes class whose entries each
 * give a display Name, a property Tag and the attribute's OID.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema
{
	/// <summary>
	/// The outer class has no members of its own; like the other classes here it only groups its
	/// nested Category and Attributes.
	/// </summary>
	public class DocumentsWithTransferJournal
    {
        /// <summary>
        /// Category Names are const and copied into referencing assemblies at compile time, while
        /// attribute Names are static readonly and read at run time.
        /// </summary>
        public static class Category
        {
            public const String Name = "JalmeZo.Business logic.Documents transfer journal.Documents with transfer journal";
            /// <summary>
            /// Each OID is built once by OID.FromString when its nested class is first used, not on
            /// every access.
            /// </summary>
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000042699D22C22BA425C9FA183D7E23C681D");
        }

        public static class Attributes
        {
            public static class TransferJournal
            {
                public static readonly String Name = "Transfer journal";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x66791F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000042F20893588E14CC98C35CBD6D7DCCD8E");
            }
        }
    }
	
    public class DocumentType
    {
		
        public static class Category
        {
            public const String Name = "JalmeZo.Business logic.Documents transfer journal.Document type";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000443F3C3BD4424423F826F43079EFF114B");
        }

        public static class Objects
        {
            public static readonly DS.OID Copy = ApplicationServer.Converters.OID.FromString("00000000DF2F1AA962FD4FD9B236015E3302ADB7");
            /// <summary>
            /// Copy and Original are the two predefined objects listed under the Document type
            /// class.
            /// </summary>
            public static readonly DS.OID Original = ApplicationServer.Converters.OID.FromString("000000007E9C9951D8BA4C97A1DB1528F4E3C591");
        }
    }

    /// <summary>
    /// Declared without an access modifier, so this class is internal and only code in the same
    /// assembly can use it, unlike the public classes around it.
    /// </summary>
    class DocumentTypes
    {
        public static class Category
        {
            public const String Name = "JalmeZo.Business logic.Documents transfer journal.Document types";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004FB4C8AA16E464956AA6EDE073567BE31");
        }
        public static class Attributes
        {
            public static class Documents
            {
                public static readonly String Name = "Documents";
                /// <summary>
                /// Same tag value as Records of RecordsStorage in the nomenclature schema.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x360F1F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004EAAC7B68481D4335A5BB6C83291F470D");
            }
        }
    }

    /// <summary>
    /// Entry is the only class in this file with more than one attribute: it has ten, each with its
    /// own Name, Tag and OID.
    /// </summary>
    public class Entry
    {
		
        public static class Category
        {
            public const String Name = "JalmeZo.Business logic.Documents transfer journal.Entry";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000045783B6391B654B8BA3FFE669D85AC91D");
        }

        public static class Attributes
        {
            public static class AcquireDate
            {
                public static readonly String Name = "Acquire date";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x66740040");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004E21892453ACA41D78FD7DC8E04A8324D");
            }
            public static class ReturnDate
            {
                public static readonly String Name = "Return date";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x66750040");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004ABEE35AEEB7C4840B5A07044FFFBAEBF");
            }
            public static class RecieverEmployee
            {
                public static readonly String Name = "Reciever employee";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50A10F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000042958BE92521944FC843ED686B167BB16");
            }
            public static class SenderEmployee
            {
                public static readonly String Name = "Sender employee";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x50870F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004D772B8A7942E4D06B38159346B67D65D");
            }
            public static class Note
            {
                public static readonly String Name = "Note";
                /// <summary>
                /// Also the Note tag of the Nomenclature class in the nomenclature schema.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x8065001E");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004B2C9C515FEFE4B4DA2C300BA03F1EBAA");
            }
            /// <summary>
            /// Inside Entry.Attributes this nested DocumentType hides the outer DocumentType class,
            /// so code placed here must use the namespace-qualified name to reach the outer
            /// Category or Objects.
            /// </summary>
            public static class DocumentType
            {
                public static readonly String Name = "Document type";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x66760F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000048896D3A0C400466997FE8E946A43BAE5");
            }
            public static class Document
            {
                public static readonly String Name = "Document";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x667A0F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000047129C97AEDAA4001A1EA726766DC30C1");
            }
            public static class Department
            {
                public static readonly String Name = "Department";
                /// <summary>
                /// Same tag value as the Department attribute of the nomenclature schema.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x34040F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004FC76218E8AA14548A157414428D95058");
            }
            public static class LocationAsText
            {
                public static readonly String Name = "Location as text";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x667B001E");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000424480F3C179145518F50EC27168A0D08");
            }
            public static class ShallBeReturned
            {
                public static readonly String Name = "Shall be returned";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x667D000B");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000042D1918D1650548A98529CF5B7656C605");
            }
        }
    }
    /// <summary>
    /// Pairs the entry storage category with the OID of one well-known storage object and with its
    /// Entries attribute.
    /// </summary>
    public class EntryStorage
    {
		
        public static class Category
        {
            public const String Name = "JalmeZo.Business logic.Documents transfer journal.Entry storage";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004FB3788EBF39C4BB895C354FA616DDDAD");
        }
		
		public static class Objects
        {
            public static readonly DS.OID EntryStorage = ApplicationServer.Converters.OID.FromString("00000000B49A0FE789A04D798DE05124D0D4EAC3");
        }
		
        public static class Attributes
        {
            public static class Entries
            {
                public static readonly String Name = "Entries";
                /// <summary>
                /// Same tag value as Settings.Attributes.Objects below, so the tag alone doesn't
                /// tell these two attributes apart; their OIDs differ.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80591F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004E3CC1708E7B844F09856F03A34521B8E");
            }
        }
    }
    /// <summary>
    /// Shares its name with the Groups class of the document signature schema; the two live in
    /// different namespaces, so a file importing both must qualify which one it means.
    /// </summary>
    public class Groups
    {
        public static class DocumentsTransferJournalOperators
        {
            public const String Name = "Documents transfer journal operators";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000006B0CFCB9541249AD8735851F836B0A9C");
        }
    }
    public class Settings
    {
        public static class Category
        {
            public const String Name = "JalmeZo.Business logic.Documents transfer journal.Settings";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004E2A7C2A2F4594608915AEE98ADC8EE3B");
        }

        public static class Objects
        {
            public static readonly DS.OID DocumentsTransferJournalSettings = ApplicationServer.Converters.OID.FromString("00000000FC75928659B94351B06899C5F4005F51");
        }
        public static class Attributes
        {
            /// <summary>
            /// Within Settings.Attributes this nested Objects hides Settings.Objects, so code
            /// placed there must qualify the outer name to reach the settings object OID.
            /// </summary>
            public static class Objects
            {
                public static readonly String Name = "Objects";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80591F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004568B937031964D7E84C496BDF479324E");
            }
        }
    }
}
