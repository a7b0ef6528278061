/*
 * Identifiers for the requests folder: its category name and OID, the Documents attribute with tag
 * and OID, and the unique name used for its request objects. Names are constants, and the OID and
 * tag values are parsed once per nested class on first access.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class ForderRequests
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Forder requests";
            public readonly static DS.OID OID = fdaci::OID.FromString("000000045261A814926F4980BA22AA16D329D0BE");
        }

        public static class Attributes
        {
            public static class Documents
            {
                public const string Name = "Documents";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x360F1F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("0000000417E3AAE90C4444D7B0C93543AC2479B8");
            }
        }

        public static class Object
        {
            /// <summary>
            /// Unlike the other fields here, this is neither const nor readonly. Any code can
            /// reassign it at run time, and every later reader sees the new value.
            /// </summary>
            public static string UniqName = "Request";
        }
    }
}
