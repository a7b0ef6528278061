using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
    /// <summary>
    /// Citizen request global settings. They are stored on the library object, not on an object of
    /// their own.
    /// </summary>
    public static class GlobalSettings
    {
        /// <summary>
        /// Reuses the library object's OID, so these settings live on the same object as the
        /// library settings.
        /// </summary>
        public static readonly DS.OID ObjectID = ExternalModules.EDMS.Library.Schema.Library.Objects.LibraryOID;

        public static class Attributes
        {
            /// <summary>
            /// Boolean flag that turns on automatic detection of doublet requests during
            /// registration.
            /// </summary>
            public static class AutomateIdentificationDoubletCitizenRequestsFromDuringRegistration
            {
                /// <summary>
                /// 
                /// Default name Automate the identification of doublet citizen requests from during registration
                /// </summary>
                public const string Name = "Automate the identification of doublet citizen requests from during registration";

                /// <summary>
                /// 
                /// Type Boolean
                /// Name Automate the identification of doublet citizen requests from during registration
                /// Description 
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x29B0000B);
            }
        }
    }
}
