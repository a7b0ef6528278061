/*
 * Holds two folder OIDs, built once by OID.FromString when Folders is first used; being static,
 * the class cannot be instantiated.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public static class Folders
    {
        public static DS.OID PortalDocumentsFolderOID = OID.FromString("00000000C9D5EF92BCB7491CA487A3812960A404"); 
        public static DS.OID RegistrationDeniedFolderOID = OID.FromString("0000000073E8CDAB508D419C8A4BE868B136BC46"); 
    }

}
