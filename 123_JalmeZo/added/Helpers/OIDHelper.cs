using System;
using JalmeZo.WebApi.Data.Resourses;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace JalmeZo.WebApi.Data.Helpers
{
    /// <summary>
    /// Turns the OID texts that the Web API receives (40 hex digits) into DS.OID values.
    /// </summary>
    public static class OIDHelper
    {
        /// <summary>
        /// A text that is no OID (null included) is a bad request: it throws with Resource.IncorrectOID.
        /// </summary>
        public static DS.OID ToOID(this string oid)
        {
            try
            {
                return OIDConverter.FromString(oid);
            }
            catch (Exception exception)
            {
                throw new ApplicationException(Resource.IncorrectOID, exception);
            }
        }

        /// <summary>
        /// A text that is no OID gives the empty OID, for callers that test IsEmptyOrUnspecified themselves.
        /// </summary>
        public static DS.OID ToOIDWithoutException(string oid)
        {
            try
            {
                return OIDConverter.FromString(oid);
            }
            catch (Exception)
            {
                return OIDConverter.Empty;
            }
        }

        public static DS.OID[] ToOIDs(string[] oids)
        {
            return oids == null ? new DS.OID[0] : Array.ConvertAll(oids, ToOID);
        }
    }
}
