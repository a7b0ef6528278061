/*
 * Holds only the name and identifier of the category for objects with digital signatures, with no
 * attributes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class ObjectWithDigitalSignatures
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Object with digital signatures";
            public static readonly DS.OID ID = OID.FromString("00000004E58E1E4CDCE2479FAC1F077FB7BA4A3F");
        }
    }
}
