/*
 * Read-only lock settings: whether locking is enabled, and the timeout as a TimeSpan.
 */
using System;

namespace Dravodor.JalmeZo.ObjectModel.Data.LockUI
{
  public interface ILockUISettings
  {
    bool Enabled { get; }
    TimeSpan Timeout { get; }
  }
}
