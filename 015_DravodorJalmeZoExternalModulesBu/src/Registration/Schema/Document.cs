/*
 * Defines the registration document category and five attributes: registration date, number,
 * registrator, department and registration records. Each attribute has a name, a property tag and
 * an object identifier. The names are static readonly strings, not constants. Callers in other
 * assemblies therefore read their value at run time, whereas a const would be copied into the
 * caller at compile time.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema
{
    public static class Document
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document registration.Document";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DAF6C73AB514402788F4301920078671");
        }

        public static class Attributes
        {
            public static class RegDate
            {
                /// <summary>
                /// RegDate, RegNumber, Registrator and RegDepartment use the bare identifier as
                /// their Name, while RegistrationRecords uses a spaced phrase.
                /// </summary>
                public static readonly string Name = "RegDate";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x50A30040);
                /// <summary>
                /// The OID converter is qualified by its namespace in every attribute class here
                /// because each class's own field is named OID.
                /// </summary>
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E1B060B2003142A4B62C244081D79EBB");
            }
            public static class RegNumber
            {
                public static readonly string Name = "RegNumber";
                /// <summary>
                /// 0xF00A001E is also the tag of
                /// DocumentWithAutomaticNumbering.Attributes.RegNumber, while the two classes give
                /// different names and identifiers. Changing one tag does not change the other.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF00A001E);
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F3AF4391C17A4FE9B7DC00B2B93D8A46");
            }
            public static class Registrator
            {
                public static readonly string Name = "Registrator";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x50870F00);
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004420BA6DAA996425D816668BDFD649783");
            }
            public static class RegDepartment
            {
                public static readonly string Name = "RegDepartment";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81F90F00);
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000043EFCCFE792504FD6BD8F0DD2238A4DA5");
            }
            public static class RegistrationRecords
            {
                public static readonly string Name = "Registration records";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81AA1F00);
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000044445B7D71DD140E992D57BED4039AAF8");
            }
        }
    }
}
