namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  /// <summary>
  /// Object for extract signature setting
  /// </summary>
  public class ExtractSignatureModel
  {
    #region Properties

    /// <summary>
    /// Destination folder path
    /// </summary>
    public string FolderPath { get; set; }

    /// <summary>
    /// Is signed object need save in single package
    /// </summary>
    public bool SinglePackage { get; set; }

    #endregion
  }
}
