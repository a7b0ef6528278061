
/*
 * Schema constants for document registration settings: the settings object identifier, its
 * category, and three attributes. Only the first attribute has an identifier, exposed as ID, and
 * the other two expose just a name and a tag parsed from hex text.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class Settings
    {
        /// <summary>
        /// Unlike the category's identifier, this field is not readonly, so any code may reassign
        /// it.
        /// </summary>
        public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000000175D02BE3EF34DC28129F741659FAF99");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document registration.Settings";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004A32F2635725742BBA547ABB6EF0F57C1");
        }

        public static class Attributes
        {
            public static class DocumentTypesForAutoRegistration
            {
                public const string Name = "Document types for auto registration";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x87A71F00);
                /// <summary>
                /// Named ID here, not OID as in most other attribute classes.
                /// </summary>
                public static DS.OID ID = ApplicationServer.Converters.OID.FromString("00000004ADF70E87A09F4ED1AC93B6CE8A8A8EAE");
            }

            public class UsedReservationNumbers
            {
                public const string Name = "Used reservation numbers";
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x6C3C000B");
            }

            public class PeriodOfReturningNumbersWhenDeletingRegistration
            {
                public const string Name = "Period of returning numbers when deleting registration";
                /// <summary>
                /// With no identifier declared, this attribute can be reached only through its tag.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x666C0003");
            }
        }
    }
}
