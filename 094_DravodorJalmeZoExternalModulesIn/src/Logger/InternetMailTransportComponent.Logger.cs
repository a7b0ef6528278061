using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger
{
  /// <summary>
  /// Describes the modes of "LogService"
  /// </summary>
  [Flags]
  public enum LoggerModeEnum
  {
    /// <summary>
    /// Don't write anything to log
    /// </summary>
    None = 0x0000,

    /// <summary>
    /// Write log into single file (default file "Transport.lgs" in folder "Logs" of current data folder)
    /// </summary>
    SingleFile = 0x0001,

    /// <summary>
    /// Write log into separate file per each session. Works only if SingleFile not set. Files placed at data folder (Logs_session.lgs)
    /// </summary>
    FilePerSession = 0x0002,

    /// <summary>
    /// Include message text into log
    /// </summary>
    IncludeMessegeData = 0x0004,

    /// <summary>
    /// Dump all SMTP and POP3 communications (very big files)
    /// </summary>
    MainLog = 0x0008,
  }
}
