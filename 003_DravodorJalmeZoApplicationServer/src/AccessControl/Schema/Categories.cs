/*
 * Holds category OIDs as static readonly fields that are parsed once, when the class is first
 * used. Most entries use FromFormattedString on space-separated groups, and the user view entry
 * uses FromString on one unbroken string. If any string fails to parse, the type initializer
 * throws, and every later access to the class fails too.
 */
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema
{
    public static class Categories
    {
        public readonly static DS.OID CategoryActorsDictionaryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000004 9E04180B 14DD 4D7F BCFB 6F2C56E9C25E");
        public readonly static DS.OID CategoryGroupOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000004 8E4C11A0 9869 4918 9425 E2229E1CF377");
        public readonly static DS.OID CategoryUserOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000004 86D0DDFD 0309 444F 85EA C6BE67AC6373");
        public readonly static DS.OID CategoryUserViewOID = OIDHelper.FromString("00000004307AC7D7122240AAB415D2F811B44498");

        public readonly static DS.OID UserSessionsDictionaryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000004 EA8EF9D4 9D55 4B18 BDD0 D830E4673826");
        public readonly static DS.OID UserSessionOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString("00000004 1922C41E EACE 4CD1 91FB CADC8721B3B2");
    }
}
