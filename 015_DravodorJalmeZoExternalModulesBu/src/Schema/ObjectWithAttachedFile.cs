/*
 * Holds the category for objects with attached files and the tag of its attached files attribute.
 * That attribute has a name and tag but no identifier, and the category exposes its identifier as
 * ID.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class ObjectWithAttachedFile
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Object with attached file";
            public static readonly DS.OID ID = OID.FromString("0000000492E1A3674DA14D55852CD36ED0C4718C");
        }

        public static class Attributes
        {
            public static class AttachedFiles
            {
                public const string Name = "Attached files";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x0E131F00);
            }
        }
    }
}
