/*
 * Holds the QR code module settings: the license key name, the object the settings refer to, and
 * two attribute Names with their property Tags.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.QRCodes.Schema
{
    public static class GlobalSettings
    {
        /// <summary>
        /// Const, so its text is compiled into every assembly that reads it.
        /// </summary>
        public const String LicenseKey = "EDMS_BarcodingDocuments";
        
        /// <summary>
        /// Reuses the library object OID from the library schema rather than defining an object of
        /// its own.
        /// </summary>
        public static readonly DS.OID ObjectID = Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Objects.LibraryOID;

        public static class Attributes
        {
            public static class ShowSignAndPDFGenerateCommand
            {
                public const String Name = "Enable document sign with digital signed PDF compose";
                public static DS.TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x29A2000B);
            }
            public static class UseBarCodeFormatForRegistrationInformation
            {
                public const string Name = "Use barcode format for registration code";
                public static DS.TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x29A6000B);
            }
        }
    }
}
