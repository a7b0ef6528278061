/*
 * Well-known object identifiers: fixed OIDs for the common objects, user folder storages, system
 * and service dictionaries, the locked-object dictionary and full data search settings, plus an
 * all-F placeholder, built once by static initializers.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema
{
    public static class  Objects
    {
        public static readonly DS.OID   UnspecifiedObjectOID                           = OID.FromString("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
        /// <summary>
        /// Has no initializer, and no static constructor here assigns it, so it keeps the default
        /// value of DS.OID.
        /// </summary>
        public static readonly DS.OID   RootObjectOID;
        public static readonly DS.OID   CommonObjectsOID                               = OID.FromString("0000000100000000FFFF00000000000000000000");
        public static readonly DS.OID   UsersAuxilaryFoldersStorageOID                 = OID.FromString("0000000057E7BA5444A54E99B8F08CC5A6DB6ECD");
        public static readonly DS.OID   UsersPrivateFoldersStorageOID                  = OID.FromString("0000000100000000000100000000000000000000");
        public static readonly DS.OID   UsersPublicFoldersStorageOID                   = OID.FromString("0000000100000000000300000000000000000000");
        /// <summary>
        /// Grouped with spaces and parsed by FromFormattedString. ServiceDictionariesOID and
        /// FullDataSearchSettingsOID use the same parser on unbroken strings.
        /// </summary>
        public static readonly DS.OID   SystemDictionariesOID                          = OID.FromFormattedString("00000000 00000000 FFFF 0000 0000 000000000000"); 
        public static readonly DS.OID   ServiceDictionariesOID                         = OID.FromFormattedString("000000001C37AE706A104708BF75AED7BE4B0501");
        public static readonly DS.OID   LockedObjectDictionaryOID                      = OID.FromFormattedString("00000000 00000000 FFFF ABCD 0000 1234567890AB");
        public static readonly DS.OID   FullDataSearchSettingsOID                      = OID.FromFormattedString("000000003D8A164425B7435DBC9843AFD43ED665");
    }
}
