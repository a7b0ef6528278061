/*
 * Reads signature attributes from an object holder to decide whether the signature came from a
 * third party and, if so, who signed it.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  /// <summary>
  /// Common digital signature methods
  /// </summary>
  public static class DigitalSignatureHelper
  {
    /// <summary>
    /// Is object signed by third party
    /// </summary>
    public static bool IsThirdPartySigner(IObjectHolder objectHolder, out string authorName)
    {
      var isThirdPartySigner = false;

      // Set before any check so the out value is defined on every return path.
      authorName = string.Empty;

      var signatureAuthorHolder = objectHolder[Attributes.SignatureAuthor.Tag];

      // A null holder counts as absent. A present SignatureAuthor takes precedence: the result is
      // false with an empty name even if ThirdPartySigner is also set. Example: author absent and
      // third-party signer "X" gives true with authorName "X".
      if (!(signatureAuthorHolder?.Exists ?? false))
      {
        var thirdPartySignerHolder = objectHolder[Attributes.ThirdPartySigner.Tag];

        if (thirdPartySignerHolder?.Exists ?? false)
        {
          authorName = thirdPartySignerHolder.StringValue;

          isThirdPartySigner = true;
        }
      }

      return isThirdPartySigner;
    }
  }
}
