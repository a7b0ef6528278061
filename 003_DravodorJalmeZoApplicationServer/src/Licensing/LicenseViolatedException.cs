/*
 * An ApplicationException for license violations, created from a plain message, from a composite
 * format with arguments, or from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing {
  /// <summary>
  /// License is violated.
  /// </summary>
  [Serializable]
  public class LicenseViolatedException : ApplicationException {
    #region Construction
    public LicenseViolatedException(
        SerializationInfo info,
        StreamingContext context
        )
        : base(info, context) {
    }

    public LicenseViolatedException(string message)
      : base(message) {
    }

    /// <summary>
    /// string.Format runs before the base constructor, so a bad format string throws
    /// FormatException instead of creating this exception.
    /// </summary>
    public LicenseViolatedException(string format, params object[] values)
      : base(string.Format(format, values)) {
    }
    #endregion
  }
}
