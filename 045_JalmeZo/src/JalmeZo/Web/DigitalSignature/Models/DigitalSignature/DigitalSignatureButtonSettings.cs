namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  /// <summary>
  /// Object for front-end application settings
  /// </summary>
  public class DigitalSignatureButtonSettings
  {
    #region Properties

    /// <summary>
    /// Gets or sets the object OID for need attach digital signature
    /// </summary>
    public string ObjectOID { get; set; }

    /// <summary>
    /// Get or sets the prefix for page
    /// </summary>
    public string Prefix { get; set; }

    /// <summary>
    /// Gets or sets is user licensed
    /// </summary>
    public bool IsLicensedUser { get; set; }

    /// <summary>
    /// Get or sets exMessage
    /// </summary>
    public string ExMessage { get; set; }

    #endregion
  }
}
