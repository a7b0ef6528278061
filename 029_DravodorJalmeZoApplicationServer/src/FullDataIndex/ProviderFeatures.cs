using System;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex
{
  /// <summary>
  /// Specifies the availability of features in a databaseprovider
  /// </summary>
  public class ProviderFeatures : IFullDataIndexProviderFeatures, ICloneable
  {
    #region public properties

    /// <summary>
    /// Gets or sets a value indicating whether the service supports to full data index.
    /// </summary>
    /// <value><c>true</c> if full data index is supported; otherwise, <c>false</c>.</value>
    public bool Supported { get; set; }
    /// <summary>
    /// Gets or sets the content type mode.
    /// </summary>
    /// <value>The content type mode.</value>
    public ContentTypeMode ContentTypeMode { get; set; }
    
    #endregion

    #region ICloneable Members

    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    /// <returns>A copy of this instance.</returns>
    public object Clone()
    {
      // MemberwiseClone makes a shallow copy, so setting either property on the copy leaves this
      // instance unchanged. If ContentTypeMode is a reference type, both objects share one
      // instance, and changes made inside it show through both.
      return MemberwiseClone();
    }

    #endregion
  }
}
