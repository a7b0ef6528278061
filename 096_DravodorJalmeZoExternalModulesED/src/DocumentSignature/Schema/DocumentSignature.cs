/*
 * Holds the fixed identifiers of the document signature schema: category names and OIDs, the
 * dictionary object, the signatures attribute of a document with its property tag, and two user
 * groups. Each nested static class pairs a display Name with an OID and, for the attribute, also a
 * Tag.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema
{
    public class Dictionary
    {
        public static class Category
        {
            /// <summary>
            /// Category Names are const, so their text is copied into referencing assemblies at
            /// compile time; the OIDs are static readonly and built once by OID.FromString when the
            /// class is first used.
            /// </summary>
            public const String Name = "JalmeZo.Business logic.Document signature.Dictionary";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000475DBA22868944D06AADBB199A936392A");
        }

        public static class Objects
        {
            public static readonly DS.OID Dictionary = ApplicationServer.Converters.OID.FromString("00000000972C846C8D704BD0B9B7F0838C1FE975");
        }
    }



    public class DocumentWithSignature
    {
        public static class Category
        {
            public const String Name = "JalmeZo.Business logic.Document signature.Document";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000043D5A5A7C6B694021931F3C96ECB50B98");
        }
        		
		public static class Attributes
        {
            public static class DocumentSignatures
            {
                /// <summary>
                /// Unlike the category Names, this Name is static readonly, so referencing code
                /// reads it at run time.
                /// </summary>
                public static readonly String Name = "Document signatures";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x61001F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004FF090721381A47E282F502DAA699D6DD");
            }
        }
    }

    public class Groups
    {
        public static class DocumentsSignatureOperators
        {
            public const String Name = "Documents signature operators";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000087E3AC6A3AD545AA99F48AA0FDE60AAF");
        }

        public static class AuthorityDocumentsSign
        {
            public const String Name = "Authority to sign documents";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000000F7EA4B2FFE1841D7B2D59EF8A40D979B");
        }
    }
}
