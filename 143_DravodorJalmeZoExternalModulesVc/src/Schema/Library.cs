/*
 * Holds constants for a library: its object ID, its category's unique name and OID, and one date
 * attribute's name and tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    public class Library
    {
        public class Objects
        {
            public static DS.OID LibraryOID = OID.FromString("0000000017B26F3CD1054C318AB31ADA231D20B1");
        }

        public class Category
        {
            public const string UniqueName = "JalmeZo.Vchasno.Library";

            /// <summary>
            /// Qualified with the namespace so the call reaches the converter class rather than the
            /// field named OID being declared here.
            /// </summary>
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004FE066FF8F0B745DFA1E8E52C8DD626B7");
        }


        public static class Attributes
        {
            public static class DateFromWhichToUploadDocuments
            {
                public const string Name = "Date from which to upload documents";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3331326016);
            }
        }
    }
}
