/*
 * Holds fixed object identifiers for the characteristic type values used on citizen requests, plus
 * one identifier for the dictionary that contains them; each is parsed once from its hex string
 * when the class is first used.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
    /// <summary>
    /// Has no instance members, so all values are read through the type itself.
    /// </summary>
    public class CharacteristicType
    {
        /// <summary>
        /// 
        /// Name: Anonymous
        /// </summary>
        public static readonly DS.OID Anonimus = OID.FromString("000000000F218AE305124C8A9C9982C469D7FF01");

        /// <summary>
        /// 
        /// Name: Individual
        /// </summary>
        public static readonly DS.OID Individual = OID.FromString("00000000E5D9705B2C144263A3CA28DF5F954D82");

        /// <summary>
        /// 
        /// Name: Collective
        /// </summary>
        public static readonly DS.OID Collective = OID.FromString("0000000073FF30F7960F43EC8F9A7C808930C8FC");

        /// <summary>
        /// 
        /// Name: JalmeZo.EDMS.Citizen Requests.Dictionary.Characteristic type
        /// </summary>
        public static readonly DS.OID Dictionary = OID.FromString("0000000087BA57A4FEA147198422187C53EDB655");
    }
}
