/*
 * Two helpers for the upgraders: one turns an assembly's public key token into lowercase hex, and
 * the other assigns a string while recording whether it changed.
 */
using System;
using System.Reflection;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade
{
  internal static class Utilities
  {
    public static string GetPublicKeyToken(AssemblyName assemblyName)
    {
      byte[] publicKeyToken;
      StringBuilder builder;

      publicKeyToken = assemblyName.GetPublicKeyToken();

      if (publicKeyToken == null)
        throw new ApplicationException(string.Format("Assembly '{0}' doesn't have a strong name.", assemblyName.FullName));

      // Each byte becomes two hex digits through x2, so bytes 0x0A 0xFF give "0aff", which is why
      // the capacity is twice the byte count.
      builder = new StringBuilder(publicKeyToken.Length << 1);

      for (int index = 0; index < publicKeyToken.Length; ++index)
        builder.Append(publicKeyToken[index].ToString("x2"));

      return builder.ToString();
    } /* GetPublicKeyToken */

    /// <summary>
    /// Always returns destination, and dirty is only ever set, never cleared, so a single flag can
    /// collect changes across many calls.
    /// </summary>
    public static string ChangeString(string source, string destination, ref bool dirty)
    {
      if (destination != source)
        dirty = true;

      return destination;
    }
  } /* class Utilities */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade */
