/*
 * Holds the fixed identifiers the module uses to address stored data. Each outer static class
 * names one category with a Name and an OID, and its nested Attributes classes pair a property
 * Name with a TPropertyTag, a few also with an OID. Callers reach a value by a dotted path such as
 * Acknowledgement.Attributes.Msg_id.Tag, and nothing here does more than initialize fields. Names
 * are const strings, while OIDs and tags are static fields built at run time by OID.FromString and
 * PropertyTag.FromUInt32. Changing any Name, OID or tag makes callers address a different stored
 * item.
 */
using TPropertyTag = DS.TPropertyTag;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace BrimeTro.ExternalModule.Schema
{
    /// <summary>
    /// Library is the only group whose outer class carries its own ID field; its category and its
    /// one attribute sit below it.
    /// </summary>
    public static class Library
    {
        /// <summary>
        /// Built by the class's static initializer before first use; if OID.FromString throws here,
        /// the runtime raises a TypeInitializationException and Library stays unusable for the rest
        /// of the process.
        /// </summary>
        public static readonly DS.OID ID = OID.FromString("000000001B8B7D6050384DE89EBCE23403B2BCAE"); // BrimeTro.Schema.Library

        public static class Category
        {
            /// <summary>
            /// As a const, this string is copied into each assembly that reads it when that
            /// assembly is compiled, so a change reaches callers only after they are rebuilt; the
            /// same holds for every Name in this file.
            /// </summary>
            public const string Name = "BrimeTro.BrimeTro library";
            public static readonly DS.OID ID = OID.FromString("00000004C8494AD86A2C499D94188BE6B570A5D9");
        }

        public static class Attributes
        {
            /// <summary>
            /// Its stored Name states the value in minutes. Unlike most attributes here it carries
            /// an OID besides the tag, as do DownloadBufferSize, HttpClientTimeoutMinutes and
            /// HttpTaskWaitTimeoutMinutes in PortalSettings; those four are the only attributes
            /// with an OID.
            /// </summary>
            public static class MaxAllowTimeForDocumentListAndAddressBookTask
            {
                public const string Name = "Document list and addressbook task wait timeout (minutes)";
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(2090205187);
                public static readonly DS.OID ID = OID.FromString("00000004DD39CA4C1AA741B2A878FAF460470D58");
            }
        }
    }

    /// <summary>
    /// Unlike the other groups, Tasks has no Category, Name or tag: just two OIDs, one for each
    /// task.
    /// </summary>
    public static class Tasks
    {
        public static DS.OID AddressBookLoadTask = OID.FromString("000000006780B6DEDD7B4F8E81C9D2841E0EA9E0");
        public static DS.OID DocumentLoadTask = OID.FromString("00000000E21D60612A1F46868241061C1DE400C5");
    }

    /// <summary>
    /// This class and the next five acknowledgement classes hold only a Category;
    /// AcknowledgementRegistration and Acknowledgement add Attributes as well.
    /// </summary>
    public static class AcknowledgementQueue
    {
        public static class Category
        {
            /// <summary>
            /// Every acknowledgement category Name is the base Acknowledgement.Category.Name
            /// followed by a dot and a suffix, here Queue.
            /// </summary>
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement.Queue";
            public static DS.OID ID = OID.FromString("00000004968E95FC54124E69B174D0F27D60AD9E");
        }
    }

    public static class AcknowledgementAccepted
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement.Accepted";
            public static DS.OID ID = OID.FromString("0000000421F6FE70FA0B4350B0B9D341A19F7F5D");
        }
    }

    public static class AcknowledgementDocumentClosed
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement.Closed";
            public static DS.OID ID = OID.FromString("000000047E05FB9A35074FC28DBD82FED1572178");
        }
    }

    public static class AcknowledgementDelivered
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement.Delivered";
            public static DS.OID ID = OID.FromString("00000004CAD977DB38E040AEB174F8098D95A270");
        }
    }

    public static class AcknowledgementRejected
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement.Rejected";
            public static DS.OID ID = OID.FromString("00000004A0A6A9483AB348F0943A80413030ABB6");
        }
    }

    public static class AcknowledgementDocumentSent
    {
        public static class Category
        {
            /// <summary>
            /// This suffix contains a space, unlike the other acknowledgement category suffixes;
            /// the Name is an exact string, so keep it character for character.
            /// </summary>
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement.Document sent";
            public static DS.OID ID = OID.FromString("000000040212365B628C40F59BAA00584C0BC0C0");
        }
    }

    public static class AcknowledgementRegistration
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement.Registration";
            public static DS.OID ID = OID.FromString("0000000422CBC79C78314659967576E0FAE8CB5B");
        }

        /// <summary>
        /// Registration attributes carry a Name and a tag but no OID, and their Names use the same
        /// XML_ prefix as the Acknowledgement attributes below.
        /// </summary>
        public static class Attributes
        {
            public static class Reg_date
            {
                public const string Name = "XML_reg_date";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2708275264);
            }

            public static class Reg_number
            {
                public const string Name = "XML_reg_number";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2707226654);
            }
        }
    }

    /// <summary>
    /// Base acknowledgement category. Its attributes describe one acknowledgement: the message date
    /// and ID, a date per stage, an error code and text, organization and department names and IDs,
    /// and the acknowledgement type.
    /// </summary>
    public static class Acknowledgement
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Acknowledgement";
            public static DS.OID ID = OID.FromString("00000004C4482DB827534D28A96D851C63788977");
        }

        public static class Attributes
        {
            /// <summary>
            /// Msg_Date holds the message date, and the next four attributes each hold the date of
            /// one stage (Delivered, Accepted, Rejected, Closed); their Names add a suffix to
            /// XML_msg_date, with "reject" rather than "rejected" for the third.
            /// </summary>
            public static class Msg_Date
            {
                public const string Name = "XML_msg_date";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2709585984);
            }

            public static class Delivered
            {
                public const string Name = "XML_msg_date_delivered";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2810511424);
            }

            public static class Accepted
            {
                public const string Name = "XML_msg_date_accepted";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2810576960);
            }

            public static class Rejected
            {
                public const string Name = "XML_msg_date_reject";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2810642496);
            }

            public static class Closed
            {
                public const string Name = "XML_msg_date_closed";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2810708032);
            }

            /// <summary>
            /// Separate from Document.Attributes.msg_id: that one has a longer Name and a different
            /// tag, so the two address different stored properties and are not interchangeable.
            /// </summary>
            public static class Msg_id
            {
                public const string Name = "XML_msg_id";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2706112542);
            }

            /// <summary>
            /// ErrorCode and ErrorText are two separate properties with their own tags, so setting
            /// one leaves the other as it was.
            /// </summary>
            public static class ErrorCode
            {
                public const string Name = "XML_ErrorCode";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2708144131);
            }

            /// <summary>
            /// Organization and department each get a name attribute and an ID attribute, four
            /// distinct tags in all.
            /// </summary>
            public static class OrganizationName
            {
                public const string Name = "XML_org_name";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2706505758);
            }

            public static class OrganizationID
            {
                public const string Name = "XML_org_id";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2706440222);
            }

            public static class DepartmentName
            {
                public const string Name = "XML_department_name";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2811363358);
            }

            public static class DepartmentID
            {
                public const string Name = "XML_department_id";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2811297822);
            }

            public static class ErrorText
            {
                public const string Name = "XML_ErrorText";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2708078622);
            }

            public static class Ack_type
            {
                public const string Name = "XML_ack_type";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2706571267);
            }
        }
    }

    public static class ContactOBTELIX
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Contact";
            public static DS.OID ID = OID.FromString("000000041BDB08078F994926B0073C26BE9D1806");
        }

        public static class Attributes
        {
            /// <summary>
            /// Uses the same tag and name as CorrespondentOBTELIX.IdHost, so both categories share one
            /// stored "Unique name" property.
            /// </summary>
            public static class IdMailbox
            {
                public const string Name = "Unique name";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(943128607);
            }
        }
    }

    public static class CorrespondentOBTELIX
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Correspondent";
            public static DS.OID ID = OID.FromString("00000004A54A34F352A7444EBC279D32E0857FEE");
        }

        public static class Attributes
        {
            /// <summary>
            /// Same tag as ContactOBTELIX.IdMailbox; the value is told apart by the category of the
            /// record.
            /// </summary>
            public static class IdHost
            {
                public const string Name = "Unique name";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(943128607);
            }
        }
    }

    /// <summary>
    /// Document category: its attributes store the message and document IDs, the acknowledgement
    /// list and address, the acknowledgement value, and the to_ organization and department values.
    /// </summary>
    public static class Document
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Document";
            public static DS.OID ID = OID.FromString("000000048FCEC62F4C294458B3A2C9CDEF38B592");
        }

        public static class Attributes
        {
            public static class Acknowledgements
            {
                public const string Name = "Acknowledgements OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2352881408);
            }

            /// <summary>
            /// Lower-case member names such as msg_id here are used as they stand; a caller must
            /// match their exact case.
            /// </summary>
            public static class msg_id
            {
                public const string Name = "XML_msg_id OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(3242983454);
            }

            public static class document_id
            {
                public const string Name = "XML_document_id OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(3243048990);
            }

            public static class AcknowledgementAddress
            {
                public const string Name = "Acknowledgement address OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(3243114526);
            }

            public static class msg_acknow
            {
                public const string Name = "XML_msg_acknow OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(3243180062);
            }

            /// <summary>
            /// The Name has two spaces before OBTELIX; it is stored as is, so keep it unchanged or
            /// lookups by name may fail.
            /// </summary>
            public static class to_org_id
            {
                public const string Name = "XML_to_org_id  OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(3243311134);
            }

            public static class to_org_name
            {
                public const string Name = "XML_to_org_name OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(3243376670);
            }

            public static class to_department_id
            {
                public const string Name = "XML_to_department_id OBTELIX";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(3243442206);
            }
        }
    }

    /// <summary>
    /// Settings category: the service URL and system credentials, the from organization and
    /// department, the outcome of the last document load and address book update, attachment
    /// saving, and download and HTTP limits.
    /// </summary>
    public static class PortalSettings
    {
        public static class Category
        {
            public const string Name = "BrimeTro.OBTELIXPortal.Settings";
            public static DS.OID ID = OID.FromString("0000000452E91B86292B4BE0A858CFF01B997E09");
        }

        public static class Attributes
        {
            public static class URL
            {
                public const string Name = "OBTELIX service URL";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2151809054);
            }

            public static class SystemID
            {
                public const string Name = "OBTELIX system Id";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2151677982);
            }

            /// <summary>
            /// This pair only addresses where the password is stored; no password value appears in
            /// this code.
            /// </summary>
            public static class SystemPassword
            {
                public const string Name = "OBTELIX system password";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2151743746);
            }

            public static class IntegrationEnabled
            {
                public const string Name = "OBTELIX integration enabled";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2151874571);
            }

            public static class FromOrgId
            {
                public const string Name = "From_org_id";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2151940126);
            }

            public static class FromDepartment
            {
                public const string Name = "From_department";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2152071198);
            }

            /// <summary>
            /// Each of the two jobs has a date and a status attribute: LastDocumentsLoadDate pairs
            /// with LastDocumentLoadStatus, and LastAddressBookUpdateDate pairs with
            /// LastAddressBookUpdateStatus.
            /// </summary>
            public static class LastDocumentsLoadDate
            {
                public const string Name = "Last document load date";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2070937664);
            }

            public static class LastAddressBookUpdateDate
            {
                public const string Name = "Last address book update date";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2052063296);
            }

            public static class LastDocumentLoadStatus
            {
                public const string Name = "Last document load status";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2069889054);
            }

            public static class LastAddressBookUpdateStatus
            {
                public const string Name = "Last address book update status";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2051014686);
            }

            /// <summary>
            /// Both the attachment settings and this department filter keep their Name and tag
            /// only; none of them has an OID.
            /// </summary>
            public static class DownloadDocumentsOnlyForThisDepartment
            {
                public const string Name = "Download documents only for this department";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2087780363);
            }

            public static class AttachmentsSaverEnabled
            {
                public const string Name = "Save attachments";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(1107361803);
            }

            public static class AttachmentsSaverPath
            {
                public const string Name = "Path to save attachments";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(1107427358);
            }

            public static class ExternalApplicationForSavedAttachmentsProcessing
            {
                public const string Name = "External application for saved attachments processing";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(1107623966);
            }

            public static class DownloadBufferSize
            {
                public const string Name = "Download buffer size";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2090008579);
                public static readonly DS.OID ID = OID.FromString("000000046606CEE1FFED4FED9FC7F1B081AFF7DF");
            }

            /// <summary>
            /// Both HTTP timeouts are stored in minutes according to their Names, each with its own
            /// tag and OID, so the client timeout and the task wait timeout are set independently.
            /// </summary>
            public static class HttpClientTimeoutMinutes
            {
                public const string Name = "HttpClient timeout (minutes)";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2090074115);
                public static readonly DS.OID ID = OID.FromString("0000000498A317ABB7BC41D3B3F70BE96983D2F6");
            }

            public static class HttpTaskWaitTimeoutMinutes
            {
                public const string Name = "Http task wait timeout (minutes)";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(2090139651);
                public static readonly DS.OID ID = OID.FromString("0000000446D74E8298EE4CDCBE9150783368C4B6"); 
            }

        }
    }
}
