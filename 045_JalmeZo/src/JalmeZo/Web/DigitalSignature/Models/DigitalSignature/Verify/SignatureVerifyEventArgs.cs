using System;
using DS;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature.Verify
{
  /// <summary>
  /// Event args for registration result method (NotifySignatureOIDsChecked) 
  /// </summary>
  internal class SignatureVerifyEventArgs : EventArgs
  {
    #region Properties

    /// <summary>
    /// Gets and sets Document ID
    /// </summary>
    public OID DocumentOID { get; set; }

    /// <summary>
    /// Gets and sets signature infos
    /// </summary>
    public SignatureVerifierInfo[] SignatureInfos { get; set; }

    #endregion
  }
}
