/*
 * Declares a registration record extender category and eight flag attributes, each a nested class
 * with a static readonly property tag and a const name. The tags come from PropertyTag.FromUInt32
 * with the consecutive literals 0x30510002 through 0x30580002, one per flag in declaration order.
 * A new flag added to this sequence must take a literal not already used here.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Registration
{
    public static class RecordExtender
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Registration.Record extender";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046762758A4BD341C6B2B602DCEC71B161");
        }

        public static class Attributes
        {
            public static class CloseRegistrationPointFlag
            {
                /// <summary>
                /// Tag is declared before Name here. The order of static initializers matters only
                /// when one reads another, and none does, so swapping them is harmless.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30510002);
                public const string Name = "Close registration point flag";
            }

            public static class RegistrationNameApplyFlag
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30520002);
                public const string Name = "Registration name apply flag";
            }

            public static class DelayTaskSendFlag
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30530002);
                public const string Name = "Delay task send flag";
            }

            public static class ProjectRegisteredFlag
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30540002);
                public const string Name = "Project registered flag";
            }
            
            public static class ProjectPublicationFlag
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30550002);
                public const string Name = "Project publication flag";
            }

            /// <summary>
            /// Like the other names, this is a const, so changing its text requires rebuilding
            /// every assembly that reads it.
            /// </summary>
            public static class AddLinkToFromOthersFolderFlag
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30560002);
                public const string Name = "Add link to From others folder flag";
            }

            public static class ConvertedDocumentRegistrationProcessingFlag
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30570002);
                public const string Name = "Converted document registration processing flag";
            }

            /// <summary>
            /// This last flag takes 0x30580002, which is 0x30510002 plus 7, the offset of the
            /// eighth flag in the run.
            /// </summary>
            public static class SEVRegistrationAcknowledgementSendFlag
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x30580002);
                public const string Name = "SEV registration acknowledgement send flag";
            }
        }
    }
}
