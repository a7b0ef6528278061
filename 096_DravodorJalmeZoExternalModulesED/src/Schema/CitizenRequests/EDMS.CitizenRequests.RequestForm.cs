using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
    /// <summary>
    /// Request form entries and the dictionary object that holds them. Dictionary is not itself an
    /// entry.
    /// </summary>
    public class RequestForm
    {
        /// <summary>
        /// 
        /// Name: Personal reception
        /// </summary>
        public static readonly DS.OID PersonalReception = OID.FromString("00000000A4BF544FD08043A6B8C9D7FC4EE6B228");

        /// <summary>
        /// 
        /// Name: At e-mail
        /// </summary>
        public static readonly DS.OID ByEmail = OID.FromString("0000000041C83F41162F4ED991AEF193D899F6BD");

        /// <summary>
        /// 
        /// Name: Through executive person
        /// </summary>
        public static readonly DS.OID ViaExecutivePerson = OID.FromString("000000005E15C01A887C494E8092CF4D892A8816");

        /// <summary>
        /// 
        /// Name: Authorities with power
        /// </summary>
        public static readonly DS.OID AuthoritiesWithPower = OID.FromString("00000004A6B5F0FEEB8E456CA38B44838EAC0024");

        /// <summary>
        /// 
        /// Name: Through media
        /// </summary>
        public static readonly DS.OID ViaMedia = OID.FromString("000000049855FC85CBD446F198071DD7D1BA0460");

        /// <summary>
        /// 
        /// Name: Through other agencies, institutions or organizations
        /// </summary>
        public static readonly DS.OID ViaOtherAgenciesInstitutionsOrganizations = OID.FromString("0000000439469B8C17084A81A2F786220E4F4C8F");

        /// <summary>
        /// 
        /// Name: Personally
        /// </summary>
        public static readonly DS.OID Personally = OID.FromString("00000000B4E6521FAEFD449FB50DB9538D7715BA");

        /// <summary>
        /// 
        /// Name: Dictionary Involved
        /// </summary>
        public static readonly DS.OID Dictionary = OID.FromString("00000000A0E366F66D124CFEA3257C7B6D6D5A6F");
    }
}
