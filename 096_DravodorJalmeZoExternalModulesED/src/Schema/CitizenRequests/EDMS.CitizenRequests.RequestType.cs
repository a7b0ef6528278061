using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
    /// <summary>
    /// 
    /// Name: JalmeZo.EDMS.Citizen Requests.Dictionary.Request type
    /// </summary>
    public class RequestType
    {
        /// <summary>
        /// 
        /// Name: Statement
        /// </summary>
        public static readonly DS.OID Statement = OID.FromString("00000000FF3CFA8101CF49BEA8DBF43311E50AD9");

        /// <summary>
        /// 
        /// Name: Suggestion
        /// </summary>
        public static readonly DS.OID Suggestion = OID.FromString("000000007B6F0E5B197C4AE09C3FA207F45E9456");

        /// <summary>
        /// 
        /// Name: Complaint
        /// </summary>
        public static readonly DS.OID Complaint = OID.FromString("000000008E8197C07C554D36AA43AD9AFD49A836");

        /// <summary>
        /// 
        /// Name: JalmeZo.EDMS.Citizen Requests.Dictionary.Request type
        /// </summary>
        public static readonly DS.OID Dictionary = OID.FromString("000000006B26D834C62744EEAB61920A66BBF0E1");
    }
}
