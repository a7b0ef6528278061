 /*
  * Checks a set of stored digital signatures for a caller. It rejects null or empty input, runs
  * StarterSignVerify with the module's session and the caller's session, and turns any error text
  * it reports into an ApplicationException. Otherwise it returns one flag per signature, in input
  * order.
  */
 using System;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Verify
{
    class SignatureVerifier
        : DisposableMarshalByRefObject, Dravodor.JalmeZo.ExternalModules.DigitalSignature.ISignatureVerifier
    {
        #region private fields

        ISession _Session;
        ISession _SessionUser;

        #endregion

        #region public operations
        public SignatureVerifier(
            ISession session,
            ISession sessionUser
            )
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _SessionUser = sessionUser ?? throw new ArgumentNullException("sessionUser");
        }

        /// <summary>
        /// Проверяет подлинность цифровых подписей.
        /// </summary>
        /// <param name="signatureOIDs">Массив из внутренних идентификаторов</param>
        /// <returns>Массив логических значений, подтверждающих, что соотв. цифровая подпись действительно подписывала данный объект.</returns>
        public bool[] Check(DS.OID[] signatureOIDs)
        {
            // Both checks happen here, so an empty array raises ArgumentException rather than the
            // ArgumentNullException that Perform would raise.
            if (signatureOIDs == null)
            {
                throw new ArgumentNullException("signatureOIDs");
            }
            if (signatureOIDs.Length == 0)
            {
                throw new ArgumentException("signatureOIDs.Length == 0", "signatureOIDs");
            }
            StarterSignVerify starter = new StarterSignVerify(_Session, _SessionUser);
            string errorDescr;
            bool[] result = starter.Perform(signatureOIDs, out errorDescr);
            // Only a failed process run sets the error text; an output count mismatch leaves it
            // null, so the all-false array is returned without an exception.
            if (!string.IsNullOrEmpty(errorDescr))
            {
                throw new System.ApplicationException(errorDescr);
            }
            return result;
        }

        #endregion
    }
}
