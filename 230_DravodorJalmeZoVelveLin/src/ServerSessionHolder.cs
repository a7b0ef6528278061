/*
 * Session holder that passes its session to SessionHolder, adding nothing.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.VelveLin
{
  internal class ServerSessionHolder : SessionHolder
  {
    public ServerSessionHolder(ISession session)
      : base(session)
    { }
  }
}
