/*
 * Holds a POP3 server's password, mail address, host address, channel type and port as plain
 * settable properties with no logic.
 */
using System;

using Dravodor.InternetMail;

namespace Dravodor.InternetMail.POP3.Client.AutodetectionSupplier
{
  /*************************************************************************************/
  /*                               POP3ServerSettings                                  */
  /*************************************************************************************/
  internal class POP3ServerSettings
  {
    public String         Password { get; set; }
    public String         EmailAddress { get; set; }
    public String         Address { get; set; }
    /// <summary>
    /// Channel type and port are set independently; nothing here ties TLS to a port.
    /// </summary>
    public ChannelType    ChannelType { get; set; }
    public Int32          Port { get; set; }
  }
}
