/*
 * Defines the category for objects with a linked document and its single linked-document
 * attribute, with a name, an identifier and a tag.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class ObjectWithLinkedDocument
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Object with linked document";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000494492C6F0D094B3582DFBBD5C593289C");
        }

        public static class Attributes
        {
            public static class LinkedDocument
            {   
                public const string Name = "Linked document";
                /// <summary>
                /// The converter is qualified by its namespace because this class's field is named
                /// OID, which would otherwise hide the converter type.
                /// </summary>
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000042A8375097D904F5BB8851F5DF0277727");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80990F00);
            }

        }
    }
}
