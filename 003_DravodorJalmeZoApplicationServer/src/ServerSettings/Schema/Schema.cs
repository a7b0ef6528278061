/*
 * Fixed identifiers for server setting categories and their attributes. Each category pairs a
 * display name with an OID, and each attribute pairs a display name with a property tag. The
 * Converters parsers build these values once, when each type is first used. Callers only read
 * these members, and no instance state exists anywhere in the file.
 */
using System;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema
{
    /// <summary>
    /// Besides its category, this group has an object identifier of its own at the top level.
    /// </summary>
    public static class FileStreamSettings
    {
        /// <summary>
        /// The simple name OID resolves to the converter type here, because no member of this class
        /// is named OID.
        /// </summary>
        public readonly static DS.OID ObjectID = OID.FromString("0000000011116CE7D6CC4CB9A933529EFB2FD15D");

        public static class Category
        {
            /// <summary>
            /// Because Name is const, its text is copied into calling assemblies at compile time,
            /// so changing it means those assemblies must be rebuilt.
            /// </summary>
            public const String Name = "JalmeZo.System.Settings.FileStream";
            public readonly static DS.OID ID = OID.FromString("00000004A7ECC02DD4D24001BE06EB8D9361429C");
        }
    }

    public class MessagingSettings
    {
        public static class Category
        {
            public const String Name = "JalmeZo.System.Messaging settings";
            /// <summary>
            /// This field is itself named OID, so inside this class the plain name would bind to
            /// the field; the type must be written Converters.OID to reach the parser.
            /// </summary>
            public readonly static DS.OID OID = Converters.OID.FromString("000000046B505CBF15EA431D8253AF10F2E34C71");
        }

        public static class Attributes
        {
            public static class InboundMessagesPollingInterval
            {
                /// <summary>
                /// The attribute names here are readonly static rather than const, so callers read
                /// them at run time.
                /// </summary>
                public readonly static String Name = "Inbound messages polling interval";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromString("0x80160003");
            }

            public static class OutboundMessagesPollingInterval
            {
                public readonly static String Name = "Outbound messages polling interval";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromString("0x80170003");
            }

            public static class MessageBodyEncoding
            {
                /// <summary>
                /// Unlike its sibling attribute names, this one is const and is compiled into
                /// callers.
                /// </summary>
                public const String Name = "Message body encoding";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromString("0x803F001E");
            }

            public static class NumberOfEmailsDownloadedAtOnce
            {
                public readonly static String Name = "Number of emails downloaded at once";
                /// <summary>
                /// This tag and the ones below are built from a numeric literal through FromUInt32
                /// rather than parsed from a string.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80150003);
            }

            public static class LimitRecipientsCountForInboundMessage 
            {
                public readonly static String Name = "Limit recipients count for inbound message";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x801A0003);
            }

            public static class DisableMailFoldersForNewlyCreatedUsers
            {
                public readonly static string Name = "Disable mail folders for newly created users";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8018000B);
            }
        }
    }

    public class SearchSettings
    {
        public static class Category
        {
            public const String Name = "JalmeZo.System.Search settings";
            /// <summary>
            /// The same qualification as in MessagingSettings is needed, because the field name OID
            /// hides the converter type.
            /// </summary>
            public readonly static DS.OID OID = Converters.OID.FromString("00000004B2D6B5D132274FBD8E08DB89849FFC4A");
        }

        public static class Attributes
        {
            public static class StartSearchManually
            {
                public readonly static String Name = "Start search manually";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromString("0xC1E5000B");
            }

            public static class StartSearchTimeOut
            {
                public readonly static String Name = "Start search time-out";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromString("0xC1E40003");
            }
        }
    }
}
