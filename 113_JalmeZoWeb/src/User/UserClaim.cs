/*
 * Reads the current HTTP request into a claim: an optional delegate user OID from a request
 * header, and the user OID and session token from the principal's claims. The constructor throws
 * KeyNotFoundException when either of the last two is missing, so a constructed instance has both.
 */
using DS;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Web;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace JalmeZo.Web.User
{
  /// <summary>
  /// Класс-холдер для инфомации о сессии КФ
  /// Инкапсулирует обьработку заголовков
  /// </summary>
  public class UserClaim : IUserClaim
  {
    public const string DELEGATE_USER_HEADER_VARIABLE = "DelegateUserID";
    private const int _OID_LENGTH = 40;

    public UserClaim(HttpContext context)
    {
      if (context == null) throw new ArgumentNullException("context");
      ClaimsPrincipal iPrincipal = ((ClaimsPrincipal)context.User);

      DelegateUserID = Converters.OID.Unspecified;
      string header_DelegateUserID = context.Request.Headers[DELEGATE_USER_HEADER_VARIABLE];
      // Only a 40-character header value is parsed; any other length leaves the delegate as
      // Unspecified.
      if (!String.IsNullOrEmpty(header_DelegateUserID) && header_DelegateUserID.Length == _OID_LENGTH)
        DelegateUserID = Converters.OID.FromString(header_DelegateUserID);

      // Every identity is scanned and a later match overwrites an earlier one, so the last
      // identity carrying the name-identifier or SID claim wins.
      foreach (var iIdentity in iPrincipal.Identities)
      {
        Claim claim_sub = iIdentity.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");
        if (claim_sub != null) UserID = Converters.OID.FromString(claim_sub.Value);

        Claim claim_SAML_token = iIdentity.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/sid");
        if (claim_SAML_token != null) Token = claim_SAML_token.Value;
      }

      if (UserID.IsEmptyOrUnspecified()) throw new KeyNotFoundException("ClaimTypes.NameIdentifier");
      if (String.IsNullOrEmpty(Token)) throw new KeyNotFoundException("ClaimTypes.Sid (full token)");
    }

    public OID UserID { get; protected set; }

    public OID DelegateUserID { get; protected set; }
 
    public string Token { get; protected set; }

  }
}
