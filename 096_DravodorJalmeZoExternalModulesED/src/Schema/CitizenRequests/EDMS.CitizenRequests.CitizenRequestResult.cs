using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
    /// <summary>
    /// Entries of the citizen request response-result dictionary. Dictionary at the end is the
    /// dictionary object, not an entry.
    /// </summary>
    public class CitizenRequestResult
    {
        /// <summary>
        /// 
        /// Name: Positively solved
        /// </summary>
        public static readonly DS.OID PositivelyOID = OID.FromString("000000045DA5C3D00A664FCAA5664976056B8F7A");

        /// <summary>
        /// 
        /// Name: Rejected
        /// </summary>
        public static readonly DS.OID RejectedOID = OID.FromString("000000000E36E70120234936A72F4D4B3EC09356");

        /// <summary>
        /// 
        /// Name: Clarified
        /// </summary>
        public static readonly DS.OID ClarifiedOID = OID.FromString("000000009AE18BA379894EB6BEDA0AAFA3EDD807");

        /// <summary>
        /// 
        /// Name: Treatment is returned to the author with an explanation of the procedure for filing an appeal against
        /// </summary>
        public static readonly DS.OID TreatmentReturnedToTheAuthorOID = OID.FromString("00000004B279F351952C46F7A27229AD71D7B013");

        /// <summary>
        /// 
        /// Name: Appeal was sent to the proper
        /// </summary>
        public static readonly DS.OID AppealSenttoTheProperOID = OID.FromString("00000004117AE264C16E447AAA389381EDF2CABD");

        /// <summary>
        /// 
        /// Name: Treatment is not subject to review in accordance with Articles 7, 15, 20, 22, 25 Law on appeals
        /// </summary>
        public static readonly DS.OID TreatmentIsNotSubjectToReviewInAccordanceWithArticlesOID = OID.FromString("00000004FE3EE54339A24A71BEE0887C96286685");

        /// <summary>
        /// 
        /// Name: JalmeZo.EDMS.Citizen Requests.Dictionary.Response result
        /// </summary>
        public static readonly DS.OID Dictionary = OID.FromString("000000002A1FDA0050274578ACBDB7B8C18CAF70");
    }
}
