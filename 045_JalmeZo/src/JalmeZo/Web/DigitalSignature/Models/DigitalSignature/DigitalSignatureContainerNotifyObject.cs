/*
 * Relays signature check results for one document to the notify system. On construction it fetches
 * a verifier for the session and subscribes to its SignatureOIDsChecked event. Each result whose
 * document OID matches this object's OID becomes a "Checked" notify event, whose data is the
 * checked signature object OIDs joined by ToSplitString. Dispose removes the subscription before
 * the base class cleans up.
 */
using System.Linq;
using DS;
using JalmeZo.Web.DigitalSignature.Models.DigitalSignature.Verify;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Notify.Models.NotifyObject;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  /// <summary>
  /// Notify object for DigitalSignatureContainer
  /// </summary>
  internal class DigitalSignatureContainerNotifyObject : BaseNotifyObject
  {
    #region Fields

    private readonly SignatureVerifier _SignatureVerifier;

    #endregion

    #region Consts

    /// <summary>
    /// Name of event
    /// </summary>
    public static readonly string Name = "DigitalSignatureContainer";

    #endregion

    /// <summary>
    /// ctor
    /// </summary>
    public DigitalSignatureContainerNotifyObject(INotifyObjectManager notifyObjectManager, NotifyObjectInfo notifyObjectInfo)
      : base(notifyObjectManager, notifyObjectInfo)
    {
      // The subscription made next keeps this object reachable from the verifier until
      // _UnadviceEvents runs.
      _SignatureVerifier = SignatureVerifier.GetOrCreateSignatureVerifier(notifyObjectManager.JalmeZoSession, notifyObjectManager.SessionObjectsManager);
      _AdviceEvents();
    }

    /// <summary>
    /// Connects events
    /// </summary>
    private void _AdviceEvents()
    {
      _SignatureVerifier.SignatureOIDsChecked += _SignatureVerifier_SignatureOIDsChecked;
    }

    /// <summary>
    /// Notifies about the checked signatures of the document
    /// </summary>
    private void _SignatureVerifier_SignatureOIDsChecked(object sender, SignatureVerifyEventArgs e)
    {
      // Results for other documents share the same event and are ignored here. The stored OID
      // string is converted with ToOID before the comparison.
      if (_NotifyObjectInfo.OID.ToOID().IsEquals(e.DocumentOID))
        _OnNotifyEvent(new NotifyObjectEventData
        {
          Name = "Checked",
          Data = e.SignatureInfos
            .Select(item => item.ObjectOID)
            .ToArray()
            .ToSplitString()
        });
    }

    /// <summary>
    /// Unconnects events
    /// </summary>
    private void _UnadviceEvents()
    {
      _SignatureVerifier.SignatureOIDsChecked -= _SignatureVerifier_SignatureOIDsChecked;
    }

    public override void Dispose()
    {
      // Unsubscribing first stops the verifier from calling into this object after base disposal.
      _UnadviceEvents();

      base.Dispose();
    }
  }
}
