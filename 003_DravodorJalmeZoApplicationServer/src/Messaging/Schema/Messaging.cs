using System;
using System.Linq;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using XCSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    #region Classes

    /// <summary>
    /// Report that informs that a e-mail message has been read.
    /// </summary>
    public class ReadReport
    {
        #region Access methods


        #endregion

        /// <summary>Used for deriving other categories</summary>
        public class Category
        {
            /// <summary>Reference to the context category from which this derives</summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000004FC6A0F0D14CA4BE3B872BD4C905BFD52");

            /// <summary>Category name</summary>
            public static readonly string Name = "JalmeZo.System.Messaging.Read report";
        }

    }


    /// <summary>
    /// Recipient's address.
    /// </summary>
    public abstract class Recipient : Address
    {
        #region Member variables  

        /// <summary>Reference to the category</summary>
        public static readonly DS.OID CategoryOID;

        #region Category-Bound Attributes
        #region Recipient
        /// <summary>Type of recipient.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_TYPE;

        /// <summary>Responsibility for delivery.</summary>
        public static readonly DS.TPropertyTag PR_RESPONSIBILITY;

        /// <summary>Printable text contained in the report message.</summary>
        public static readonly DS.TPropertyTag PR_REPORT_TEXT;

        /// <summary>Time message delivered recipient.</summary>
        public static readonly DS.TPropertyTag PR_DELIVER_TIME;

        /// <summary>TRUE if the originator of the message requests that the message transfer agent
        /// (e.g., Microsoft Exchange Server) generation of positive delivery reports.</summary>
        public static readonly DS.TPropertyTag PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED;

        /// <summary>TRUE if the originator of the message requests the message transfer agent
        /// generation of negative delivery reports.</summary>
        public static readonly DS.TPropertyTag PR_ORIGINATOR_NON_DELIVERY_REPORT_REQUESTED;

        /// <summary>Address book supplied diagnostic code.</summary>
        public static readonly DS.TPropertyTag PR_NDR_DIAG_CODE;

        /// <summary>Indicates why the message wasn't delivered.</summary>
        public static readonly DS.TPropertyTag PR_NDR_REASON_CODE;

        /// <summary>Originator's delivery point for the X.400 recipient.</summary>
        public static readonly DS.TPropertyTag PR_DELIVERY_POINT;

        /// <summary>Local time that report was received.</summary>
        public static readonly DS.TPropertyTag PR_REPORT_TIME;

        /// <summary>Enumerated value indicating if or when a recipient acknowledged
        /// receipt of the original message.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_TRACKSTATUS;

        /// <summary>Tracking status for a read report.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_TRACKSTATUS_READ;

        /// <summary>Tracking status for a delivery report.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_TRACKSTATUS_DELIVERY;

        /// <summary>Time stamp for the status of a report in the PR_RECIPIENT_TRACKSTATUS.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_TRACKSTATUS_TIME;

        /// <summary>Tracking status of a read report.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_TRACKSTATUS_TIME_READ;

        /// <summary>Tracking status of a delivery report.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_TRACKSTATUS_TIME_DELIVERY;
        #endregion

        #region Address
        /// <summary>Recipient's display name as it appears on an address list.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_DISPLAY_NAME;

        /// <summary>Recipient data flags.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_FLAGS;

        /// <summary>Address book EntryID for the account to which a message was delivered.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_ENTRYID;

        /// <summary>Address book EntryID for the account to which a message was delivered.</summary>
        public static readonly DS.TPropertyTag PR_RECIPIENT_ENTRYID_OID;

        /// <summary>Message-store EntryID for the original message.</summary>
        public static readonly DS.TPropertyTag PR_ORIGINAL_ENTRYID;

        /// <summary>Search key for the original message.</summary>
        public static readonly DS.TPropertyTag PR_ORIGINAL_SEARCH_KEY;

        /// <summary>Display name of the original message recipient (the one the message was originally addressed to).</summary>
        public static readonly DS.TPropertyTag PR_ORIGINAL_DISPLAYNAME;
        #endregion 
        #endregion 
        #endregion 

        #region Class constructor

        /// <summary>
        /// Runs once, before any static field of Recipient is first read, so every tag below is set
        /// before any caller can read it. Each combined value holds the property id in its high 16
        /// bits and the value type in its low 16 bits: 0x00100040 is id 0x0010 with type 0x0040.
        /// </summary>
        static Recipient()
        {
            // Category OIDs of this schema share the leading 00000004 seen on the other category
            // and attribute OIDs in this file, while the task IDs start with 00000000.
            CategoryOID = Converters.OID.FromString("0000000438416D8ABDC948FEBFBD840F69CECDB3");
            // Type 0x0040 is the MAPI time type, used here for every time-valued tag (deliver,
            // report and tracking times).
            PR_DELIVER_TIME = Converters.PropertyTag.FromInt32(0x00100040);
            // The two NDR codes and the delivery point use type 0x0003, a 32-bit integer, and
            // differ only in the id: 0x0C05, 0x0C04 and 0x0C07.
            PR_NDR_DIAG_CODE = Converters.PropertyTag.FromInt32(0x0C050003);
            PR_NDR_REASON_CODE = Converters.PropertyTag.FromInt32(0x0C040003);
            PR_DELIVERY_POINT = Converters.PropertyTag.FromInt32(0x0C070003);
            // Same value as Report.Attributes.PR_REPORT_TIME.Tag, 0x0032_0040; keep the two in
            // step if either is changed.
            PR_REPORT_TIME = Converters.PropertyTag.FromInt32(0x0032_0040);
            // These six tracking tags are parsed from hex text rather than built from integer
            // literals, so the string must keep the "0x" form shown. Their ids pair up: read
            // status 0x5FF2 with time 0x5FF1, delivery status 0x5FF5 with time 0x5FF4, overall
            // status 0x5FFF with time 0x5FFB.
            PR_RECIPIENT_TRACKSTATUS = Converters.PropertyTag.FromString("0x5FFF0003");
            PR_RECIPIENT_TRACKSTATUS_READ = Converters.PropertyTag.FromString("0x5FF20003");
            PR_RECIPIENT_TRACKSTATUS_DELIVERY = Converters.PropertyTag.FromString("0x5FF50003");
            PR_RECIPIENT_TRACKSTATUS_TIME = Converters.PropertyTag.FromString("0x5FFB0040");
            PR_RECIPIENT_TRACKSTATUS_TIME_READ = Converters.PropertyTag.FromString("0x5FF10040");
            PR_RECIPIENT_TRACKSTATUS_TIME_DELIVERY = Converters.PropertyTag.FromString("0x5FF40040");
            // 0x001E is the 8-bit string type, the same type used by the display-name tags in
            // Report.Attributes.
            PR_RECIPIENT_DISPLAY_NAME = Converters.PropertyTag.FromUInt32(0x5FF6001E);
            PR_RECIPIENT_FLAGS = Converters.PropertyTag.FromInt32(0x5FFD0003);
            // PR_RECIPIENT_ENTRYID and PR_RECIPIENT_ENTRYID_OID share id 0x5FF7 and differ only in
            // the low 16 bits: 0x0102 is the binary type and 0x0F00 is the same type code the
            // folder OID tags in RootMessagesFolder use.
            PR_RECIPIENT_ENTRYID = Converters.PropertyTag.FromInt32(0x5FF70102);
            PR_RECIPIENT_ENTRYID_OID = Converters.PropertyTag.FromInt32(0x5FF70F00);
            // The three PR_ORIGINAL_* tags sit in the 0x3A12–0x3A14 id range: entry ID and search
            // key as binary (0x0102), display name as string (0x001E).
            PR_ORIGINAL_ENTRYID = Converters.PropertyTag.FromInt32(0x3A120102);
            PR_ORIGINAL_SEARCH_KEY = Converters.PropertyTag.FromInt32(0x3A140102);
            PR_ORIGINAL_DISPLAYNAME = Converters.PropertyTag.FromInt32(0x3A13001E);

            // From here the remaining tags are filled in field by field, with the id and the type
            // set apart instead of as one combined value. Type 3 is decimal for 0x0003, so this
            // tag is the same as the combined value 0x0C150003.
            PR_RECIPIENT_TYPE.Id = unchecked(0xC15);
            PR_RECIPIENT_TYPE.Type = 3;

            // Type 11 is decimal for 0x000B, the boolean type, matching the TRUE/FALSE meaning of
            // the flags below; combined this is 0x0E0F000B.
            PR_RESPONSIBILITY.Id = unchecked(0x0E0F);
            PR_RESPONSIBILITY.Type = 11;

            // Type 258 is decimal for 0x0102, so id 0x1001 and type 258 give the combined value
            // 0x10010102, the same as Report.Attributes.PR_REPORT_TEXT.Tag. Change both together.
            PR_REPORT_TEXT.Id = unchecked(0x1001);
            PR_REPORT_TEXT.Type = 258;

            // Combined value 0x0023000B; the id has no unchecked wrapper, unlike the ids set
            // above, which makes no difference for a constant this small.
            PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED.Id = 0x0023;
            PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED.Type = 11;

            // Combined value 0x0C08000B; the negative-report flag shares the boolean type with the
            // positive-report flag and differs only in the id.
            PR_ORIGINATOR_NON_DELIVERY_REPORT_REQUESTED.Id = 0x0C08;
            PR_ORIGINATOR_NON_DELIVERY_REPORT_REQUESTED.Type = 11;
        }
        #endregion 

        #region Consructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected Recipient() { }

        #endregion 
    }


    /// <summary>
    /// Base for delivery and nondelivery reports.
    /// </summary>
    public abstract class Report : XCSchema.Object
    {
        #region Access methods

        #endregion 

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected Report() { }

        #endregion 

        #region Inner Classes

        /// <summary>
        /// Used for deriving other categories.
        /// </summary>
        public static class Category
        {
            #region Category
            /// <summary>Reference to the context category from which this derives</summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000004AAD3644E423842BDB9068912135A54DE");

            /// <summary>Category name</summary>
            public static readonly string Name = "JalmeZo.System.Messaging.Report";
            #endregion 
        }

        /// <summary>
        /// Classes, member variables and methods that facilitate communication with domain context.
        /// </summary>
        public abstract class Attributes
        {
            #region Attributes

            /// <summary>Time original message was delivered.</summary>
            public static class PR_ORIGINAL_DELIVERY_TIME
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_ORIGINAL_DELIVERY_TIME";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004D204922C914647029374DEE4E947A75B");
                #endregion

                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0055_0040);
                #endregion
            }


            /// <summary>Time and date message was submitted by the original sender (originating MTA).</summary>
            public static class PR_ORIGINAL_SUBMIT_TIME
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_ORIGINAL_SUBMIT_TIME";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("0000000408344F85BE8F41CE81F6C22A89A78C45"); 
                #endregion

                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x004E0040);
                #endregion
            }


            /// <summary>Local time that report was received.</summary>
            public static class PR_REPORT_TIME
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_REPORT_TIME";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004C78DD0C41E3148528A30415697BD21FE");
                #endregion
                
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0032_0040);
                #endregion
            }


            /// <summary>Opaque report tag.</summary>
            public static class PR_REPORT_TAG
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_REPORT_TAG";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004E77466D7C94E4AAEA3E66603D261F0A2");
                #endregion 
                
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0031_0102);
                #endregion 
            }


            /// <summary>Display names of cc recipients of the original message.</summary>
            public static class PR_ORIGINAL_DISPLAY_CC
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_ORIGINAL_DISPLAY_CC";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("000000048D6ACB4611BD4C5086331B3B67DC9231");
                #endregion
                
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0073_001E);
                #endregion
            }


            /// <summary>Display names of bcc recipients of the original message.</summary>
            public static class PR_ORIGINAL_DISPLAY_BCC
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_ORIGINAL_DISPLAY_BCC";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("0000000472583F888D554F73B1FF941356E19CAE");
                #endregion
                
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0072_001E);
                #endregion
            }


            /// <summary>Display names of to recipients of the original message.</summary>
            public static class PR_ORIGINAL_DISPLAY_TO
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_ORIGINAL_DISPLAY_TO";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004F4A2C4BEB9AA4156B8BD6D1CF9C170E9");
                #endregion
                
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0074_001E);
                #endregion
            }


            /// <summary>The Subject property in the original message.</summary>
            public static class PR_ORIGINAL_SUBJECT
            {
                #region Identity
                /// <summary>Name of the attribute</summary>
                public const string Name = "PR_ORIGINAL_SUBJECT";

                /// <summary>Reference to the context attribute from which this attribute type descends</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004457F9A24843F4FD69F121C55817D3838");
                #endregion
                
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0049_001E);
                #endregion
            }


            /// <summary>Original sender's address type.</summary>
            public static class PR_ORIGINAL_SENDER_ADDRTYPE
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0066001e);
                #endregion
            }


            /// <summary>Original sender's e-mail address.</summary>
            public static class PR_ORIGINAL_SENDER_EMAIL_ADDRESS
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0067001e);
                #endregion
            }


            /// <summary>Address book EntryID of the original sender of the original message.</summary>
            public static class PR_ORIGINAL_SENDER_ENTRYID
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x005B0102);
                #endregion
            }


            /// <summary>Original sender's display name.</summary>
            public static class PR_ORIGINAL_SENDER_NAME
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x005a001e);
                #endregion
            }


            /// <summary>Search key for the original message's sender.</summary>
            public static class PR_ORIGINAL_SENDER_SEARCH_KEY
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x005C0102);
                #endregion
            }


            /// <summary>Original sent-representing address type.</summary>
            public static class PR_ORIGINAL_SENT_REPRESENTING_ADDRTYPE
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0068001e);
                #endregion
            }


            /// <summary>Original sent-representing e-mail address.</summary>
            public static class PR_ORIGINAL_SENT_REPRESENTING_EMAIL_ADDRESS
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x0069001e);
                #endregion
            }


            /// <summary>Address book EntryID of the original sent-representing sender.</summary>
            public static class PR_ORIGINAL_SENT_REPRESENTING_ENTRYID
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x005E0102);
                #endregion
            }


            /// <summary>Original sent-representing sender's display name.</summary>
            public static class PR_ORIGINAL_SENT_REPRESENTING_NAME
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x005D_001e);
                #endregion
            }


            /// <summary>Search key for the original sent-representing sender of the message.</summary>
            public static class PR_ORIGINAL_SENT_REPRESENTING_SEARCH_KEY
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x005F0102);
                #endregion
            }


            /// <summary>Message store EntryID of the message for which a report is being generated.</summary>
            public static class PR_PARENT_KEY
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x00250102);
                #endregion
            }


            /// <summary>Printable text contained in the report message.</summary>
            public static class PR_REPORT_TEXT
            {
                #region Domain-bound variables
                /// <summary>Attribute's tag</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x10010102);
                #endregion
            }
            #endregion
        }

        #endregion
    }


    /// <summary>
    /// A system folder containing messages inside the message database.
    /// </summary>
    public static class RootMessagesFolder
    {
        #region Content Root's Attributes

        /// <summary>OID of message database store's Inbox folder.</summary>
        public static readonly DS.TPropertyTag PR_IPM_INBOX_OID = Converters.PropertyTag.FromUInt32(0x35E8_0F00);

        /// <summary>OID of message database store's Outbox folder.</summary>
        public static readonly DS.TPropertyTag PR_IPM_OUTBOX_OID = Converters.PropertyTag.FromUInt32(0x35E2_0F00);

        /// <summary>OID of message database store's Sent Mail folder.</summary>
        public static readonly DS.TPropertyTag PR_IPM_SENTMAIL_OID = Converters.PropertyTag.FromUInt32(0x35E4_0F00);

        /// <summary>OID of message database store's Wastebasket folder.</summary>
        public static readonly DS.TPropertyTag PR_IPM_WASTEBASKET_OID = Converters.PropertyTag.FromUInt32(0x35E3_0F00);

        /// <summary>OID of message database store's Drafts folder.</summary>
        public static readonly DS.TPropertyTag PR_IPM_DRAFTS_OID = Converters.PropertyTag.FromUInt32(0x36D7_0F00);

        /// <summary>OID of message database store's Contacts folder.</summary>
        public static readonly DS.TPropertyTag PR_IPM_CONTACTS_OID = Converters.PropertyTag.FromUInt32(0x36D1_0F00);

        /// <summary>OID of message database store's Suggested Contacts folder.</summary>
        public static readonly DS.TPropertyTag PR_IPM_SUGGESTED_CONTACTS_OID = Converters.PropertyTag.FromUInt32(0x1007_0F00);
        #endregion

        #region Category root's attributes

        /// <summary>Reference to the category</summary>
        public static readonly DS.OID CategoryOID = Converters.OID.FromString("000000049A2CF6EA15F74C188DC941DFC8476590");
        #endregion
    }
    

    /// <summary>
    /// A message database sent messages folder.
    /// </summary>
    public class SentMessagesFolder
    {
        #region Access methods

        #endregion

        #region Category

        /// <summary>
        /// Category identification
        /// </summary>
        public static class Category
        {
            #region Identification

            /// <summary>Category name</summary>
            public static readonly string Name = "JalmeZo.System.Messaging.Sent messages folder";
            #endregion
        }

        #endregion

        #region Category reference

        /// <summary>Reference to the category</summary>
        public static readonly DS.OID CategoryOID = Converters.OID.FromString("000000041C0A7EDEC0324F759888D43BD7BE0BDC");
        #endregion 
    }


    /// <summary>
    /// Nondelivery report.
    /// </summary>
    public class NondeliveryReport : Report
    {
    #region Access methods

    #endregion

        #region Constructors

        #endregion

        #region Categories

        /// <summary>Used for deriving other categories</summary>
        public class Category
        {
            /// <summary>Reference to the context category from which this derives</summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000004845665A6F8C54581A50070F07194D2DD");

            /// <summary>Category name</summary>
            public static readonly string Name = "JalmeZo.System.Messaging.Nondelivery report";
        }
        #endregion
    }

    /// <summary>
    ///  Report that informs that a e-mail message hasn't been yet read.
    /// </summary>
    public class UnreadReport
    {
        #region Access methods

        #endregion

        #region Categories

        /// <summary>Used for deriving other categories</summary>
        public class Category
        {
            /// <summary>Reference to the context category from which this derives</summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000004E5FFBE66E68A4C3CACD599D7C131F7B8");

            /// <summary>Category name</summary>
            public static readonly string Name = "JalmeZo.System.Messaging.Unread report";
        }

        #endregion
    }

    #endregion
}
#region JalmeZoApplicationServerTypes/Application Schema/Messaging, Quotas.cs

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Tasks
{
    /// <summary>
    /// Address book synchronizing task.
    /// </summary>
    public static class SynchronizeAddressBookTask
    {
        #region Identity

        /// <summary>ID of the mail task type</summary>
        public static DS.OID OID = Converters.OID.FromString("000000005B8F5B0DB0734617AC3114A0A2BD2053");
        #endregion 
    }
}

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas
{
    /// <summary>
    /// Default email amount quota task.
    /// </summary>
    public static class EmailAmountQuotaTask
    {
        #region Identity

        /// <summary>
        /// ID of the mail task type.
        /// </summary>
        public static readonly DS.OID ID = Converters.OID.FromString("00000000F355912E450B4703B345D4A8D3BE3F09");
        #endregion 
    }

    /// <summary>
    /// Base quota.
    /// </summary>
    public abstract class BaseQuota
    {
        #region protected constructors and finalizers
        
        #endregion

        #region public access methods

        #endregion

        #region Category root's members

        /// <summary>Category bound attributes</summary>
        public static class Category
        {
            /// <summary>Friendly name</summary>
            public const string Name = "JalmeZo.Messaging.Quotes.Base quota";

            /// <summary>Identification of the category</summary>
            public static readonly DS.OID OID = Converters.OID.FromString("0000000473F4FA342DB040B5A61DF2063AC296DA");
        }
        #endregion

        #region Object's attributes

        /// <summary>Initial attributes for object instances</summary>
        public static class Attributes
        {
            /// <summary>Data storage size limit</summary>
            public static class DataStorageSizeLimit
            {
                /// <summary>Friendly name</summary>
                public const string Name = "Data storage size limit";

                /// <summary>Identification of the attribute</summary>
                public static readonly DS.OID OID = Converters.OID.FromString("00000004FEF0ABD08932408EAD78E9B18581F2C0");

                /// <summary>Data type of the attribute</summary>
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x8492_0014);
            }
        }
        #endregion
    }
}
#endregion
