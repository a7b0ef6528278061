
/*
 * Defines the "Reserved number" category and four attributes: Number, Document, Numerator and
 * Used. Number and Used share their tags with PriorityNumber's attributes, while Document and
 * Numerator have tags of their own.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class ReservedNumber
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Reserved number";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048729FC017DFA4B1A98401C5BA5544248");
        }

        public static class Attributes
        {
            public static class Number
            {
                public const string Name = "Number";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F99B0A0B87C347DCAFE6E7E406D8C193");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF0520003);
            }

            /// <summary>
            /// Inside Attributes, this nested Document hides the top-level Schema.Document class,
            /// and Numerator below hides Schema.Numerator, so code placed there must fully qualify
            /// those top-level classes.
            /// </summary>
            public static class Document
            {
                public const string Name = "Document";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FBABB874CD4B4AABAC5F4F5F8CE3B1BD");
                /// <summary>
                /// The Document (0x66840F00) and Numerator (0xF8600F00) tags both end in 0F00, as
                /// do DefaultEntryPointFolder, Library and FolderType elsewhere.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x66840F00);
            }

            public static class Numerator
            {
                public const string Name = "Numerator";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048D698A5F865041A0B8A6479F05A7E8D0");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF8600F00);
            }

            public static class Used
            {
                public const string Name = "Used";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F1F4A7FCD32948FAAE4C6921A2021BDC");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7079000B);
            }
        }
    }
}
