using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.ObjectModel.Data.LockUI
{
  /// <summary>
  /// Tracks user activity so the UI can be locked after a period of inactivity.
  /// </summary>
  public interface ILockUIManager
  {
    #region Public Methods
    /// <summary>
    /// Call this on user input so LastUserActivityTime moves forward.
    /// </summary>
    void RenewUserActivityStatus();
    #endregion

    #region Public Properties
    /// <summary>
    /// Gets a value indicating whether lock policy is enabled for user.
    /// </summary>
    /// <value><c>true</c> if lock policy enabled; otherwise, <c>false</c>.</value>
    bool LockPolicyEnabled { get; }

    /// <summary>
    /// Gets a value indicating whether lock UI required.
    /// </summary>
    /// <value><c>true</c> if lock UI required; otherwise, <c>false</c>.</value>
    bool LockRequired { get; }
    DateTime LastUserActivityTime { get; }
    /// <summary>
    /// Settable, so the UI can unlock after the user signs back in.
    /// </summary>
    bool Locked { get; set; }
    #endregion
  }
}
