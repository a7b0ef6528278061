/*
 * Public entry point that runs the isolated upgrade and wraps any exception in an
 * ApplicationException whose message names the file, keeping the original exception as the inner
 * one.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade
{
  public static class Upgrader
  {
    public static bool Upgrade(string filePath)
    {
      try
      {
        return IsolatedUpgrader.Upgrade(filePath);
      }
      catch (Exception exception)
      {
        throw new ApplicationException(string.Format(Resource.ConfigurationFileUpdatingError, filePath), exception);
      }
    }
  } /* class Upgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade */
