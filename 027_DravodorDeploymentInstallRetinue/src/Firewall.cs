/*
 * Adds programs to or removes them from the firewall's allowed list by running netsh, and throws
 * if netsh exits nonzero. The static constructor runs netsh help once and sets Supported only if
 * the help text mentions a firewall. The add and delete methods do not check Supported.
 */
using System;

namespace Dravodor.Deployment.InstallRetinue
{
  public static class Firewall
  {
    public static readonly bool Supported;

    static Firewall()
    {
      try
      {
        string netshHelp;
        ApplicationRunner.Run("netsh", "/?", out netshHelp);
        Supported = (netshHelp.ToLowerInvariant().Contains("firewall"));
      }
      catch { }
    }

    private static string _QuoteSafe(string value)
    {
      // Removes double quotes so a value cannot close its quoted argument early, and turns null
      // into an empty string.
      return (value ?? string.Empty).Replace("\"", string.Empty);
    }

    public static void AddAllowedProgram(string path, string displayName, bool enable)
    {
      ApplicationRunner.RunWithErrorsValidation(
        "netsh",
        string.Format(
          "firewall add allowedprogram \"{0}\" \"{1}\" {2}",
          _QuoteSafe(path),
          _QuoteSafe(displayName),
          enable ? "ENABLE" : "DISABLE"
          )
        );
    }

    public static void AddAllowedProgram(string path, string displayName)
    {
      AddAllowedProgram(path, displayName, true);
    }

    public static void DeleteAllowedProgram(string path)
    {
      ApplicationRunner.RunWithErrorsValidation(
        "netsh",
        string.Format(
          "firewall delete allowedprogram \"{0}\"",
          _QuoteSafe(path)
          )
        );
    }
  }
}
