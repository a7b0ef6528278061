using System.Collections.Generic;
using DSC = Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.DigitalSignature.Sign
{
    /// <summary>
    /// Static checks used before signing and lists of the objects whose signatures must be
    /// verified.
    /// </summary>
    public class SignatureDialogsHelper
    {
        #region Public Static Methods

        /// <summary>
        /// Determines whether [is digital signature available] [the specified session].
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns>
        /// 	<c>true</c> if [is digital signature available] [the specified session]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDigitalSignatureAvailable(IJalmeZoSession session)
        {
            return _IsDigitalSignatureAvailable(session.Session);
        }

        /// <summary>
        /// Determines whether [is digital signature available] [the specified session].
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns>
        /// 	<c>true</c> if [is digital signature available] [the specified session]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDigitalSignatureAvailable(ISession session)
        {
            return _IsDigitalSignatureAvailable(session);
        }

        /// <summary>
        /// Determines whether [is digital signature available] [the specified session].
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns>
        /// 	<c>true</c> if [is digital signature available] [the specified session]; otherwise, <c>false</c>.
        /// </returns>
        private static bool _IsDigitalSignatureAvailable(ISession session)
        {
            // Digital signature counts as available only when a default provider id is set and is
            // neither empty nor unspecified.
            return !ApplicationServer.Converters.OID.IsEmptyOrUnspecified(new Cryptography.Manager(session).DefaultProviderId);
        }

        /// <summary>
        /// Gets the objects for verify signature.
        /// </summary>
        /// <param name="documentObjectHolder">The document object holder.</param>
        /// <param name="digitalSignatureType">Type of the digital signature.</param>
        /// <returns></returns>
        public static DS.OID[] GetObjectsForVerifySignature(IObjectHolder documentObjectHolder, DS.OID digitalSignatureType)
        {
            var objects = new List<DS.OID>();
            objects.Add(documentObjectHolder.Id);

            var helper = new SignatureHelper(((ISessionHolder)documentObjectHolder).Session);
            DS.OID[] subObjectIds = helper.GetSubObjectsForVerifySignature(documentObjectHolder, digitalSignatureType);

            if (subObjectIds != null && subObjectIds.Length > 0)
                objects.AddRange(subObjectIds);

            return objects.ToArray();
        }

        #endregion
    }
}
