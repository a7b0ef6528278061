using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

namespace JalmeZo.Web.DigitalSignature.Models.DigitalSignature
{
  /// <summary>
  /// Model for DigitalSignature container
  /// </summary>
  public class DigitalSignatureContainerModel
  {
    #region Props

    /// <summary>
    /// Gets digitalsignature reload action
    /// </summary>
    public bool DelayReload { get; internal set; }

    /// <summary>
    /// Gets or sets whether checking of digital signatures is complete
    /// </summary>
    public bool CheckingDigitalSignatureComplite { get; set; }

    /// <summary>
    /// object container settings
    /// </summary>
    public ObjectContainerSettings ObjectContainerSettings { get; set; }

    #endregion
  }
}
