/*
 * Internal constants for the report dictionary: its category, an Objects attribute nested inside
 * the category, and the dictionary object's identifier.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema
{
    internal class ReportDictionary
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Reporting.Dictionary";

            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000465D6304AB69A439985A27BF12C4D1358");

            /// <summary>
            /// Attributes sits inside Category here, so the path is
            /// ReportDictionary.Category.Attributes.Objects, not ReportDictionary.Attributes.
            /// </summary>
            public static class Attributes
            {
                public class Objects
                {
                    public const string Name = "Objects";
                    public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000046A85D4EB8DD940B09EB926B788241C47");
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80591F00);
                }
            }
        }

        /// <summary>
        /// Inside ReportDictionary the simple name Object means this nested class, while the
        /// keyword object still means System.Object.
        /// </summary>
        public static class Object
        {
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000093F20C9873D84BD8914FF7B3BDC13F84");
        }
    }
}
