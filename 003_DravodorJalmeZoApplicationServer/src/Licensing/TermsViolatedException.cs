/*
 * An ApplicationException for violated license terms, created from a plain message, from a
 * composite format with arguments, or from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing {
  /// <summary>
  /// License terms are violated.
  /// </summary>
  [Serializable]
  public class TermsViolatedException : ApplicationException {
    #region Construction
    public TermsViolatedException(
        SerializationInfo info,
        StreamingContext context
        )
        : base(info, context) {
    }

    public TermsViolatedException(string message)
      : base(message) {
    }

    /// <summary>
    /// The message is formatted here, so a placeholder index beyond the given values throws
    /// FormatException instead of creating the exception.
    /// </summary>
    public TermsViolatedException(string format, params object[] values)
      : base(string.Format(format, values)) {
    }
    #endregion
  }
}
