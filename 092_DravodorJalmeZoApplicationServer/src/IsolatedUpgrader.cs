/*
 * Runs the configuration-file upgrade in a separate application domain. The static Upgrade creates
 * that domain, makes an instance of this class inside it and calls _IsolatedUpgrade through the
 * returned proxy, so the XML work and any assemblies it loads stay in that domain, which is
 * unloaded afterwards even on failure. _IsolatedUpgrade loads the file and runs three section
 * upgraders. Only when one of them reports a change does it copy the original to a backup name and
 * save over it.
 */
using System;
using System.IO;
using System.Security.Policy;
using System.Xml;
using System.Configuration;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade
{
  internal sealed class IsolatedUpgrader : MarshalByRefObject
  {
    private bool _IsolatedUpgrade(string filePath)
    {
      XmlDocument document;

      document = new XmlDocument();
      document.Load(filePath);

      // Only a root element named configuration is accepted, and anything else throws before the
      // file is touched.
      if (document.DocumentElement.Name != "configuration")
        throw new ApplicationException(Resource.NotConfigurationFile);

      bool result;

      // The non-short-circuit | makes all three upgraders run even after an earlier one has
      // reported a change.
      result = runtime.Upgrader.Upgrade(document) |
               system.runtime.remoting.Upgrader.Upgrade(document) |
               system.diagnostics.Upgrader.Upgrade(document);

      if (result == true)
      {
        string bakFilePath;

        // The backup is made before saving, and File.Copy does not overwrite, so the backup name
        // must not exist yet.
        bakFilePath = this._GetSafeBAKFileName(filePath);
        File.Copy(filePath, bakFilePath);
        document.Save(filePath);
      }

      return result;
    }

    private string _GetSafeBAKFileName(string originalFilePath)
    {
      string suffix, bakFileName, bakFilePath;
      int iteration;

      suffix = string.Empty;
      iteration = 0;

      // For app.config the names tried are app.config.bak, then app.config.(1).bak,
      // app.config.(2).bak and so on; once the counter passes 100 it throws, so the plain name and
      // (1) to (99) are the names checked.
      do
      {
        if (iteration > 0)
          suffix = string.Format(".({0})", iteration);

        bakFileName = Path.GetFileName(originalFilePath) + suffix + ".bak";
        bakFilePath = Path.Combine(Path.GetDirectoryName(originalFilePath), bakFileName);

        ++iteration;

        if (iteration > 100)
          throw new ApplicationException("Unable to create backup file for " + originalFilePath);
      }
      while (File.Exists(bakFilePath));

      return bakFilePath;
    }

    public static bool Upgrade(string filePath)
    {
      AppDomainSetup appDomainSetup;
      AppDomain appDomain;

      appDomainSetup = new AppDomainSetup();
      appDomainSetup.ConfigurationFile = ConfigurationManager.OpenMachineConfiguration().FilePath;
      // The new domain looks for this assembly where the calling domain does, as .NET does by
      // default; Mono would otherwise use the process's first domain's folder.
      appDomainSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;

      // The new domain gets a copy of the current domain's evidence and uses the machine
      // configuration file as its own configuration file.
      appDomain = AppDomain.CreateDomain("Isolated Upgrade Of Application Configuration File", new Evidence(AppDomain.CurrentDomain.Evidence), appDomainSetup);

      try
      {
        IsolatedUpgrader upgrader;

        upgrader = (IsolatedUpgrader)appDomain.CreateInstanceAndUnwrap(typeof(IsolatedUpgrader).Assembly.FullName, typeof(IsolatedUpgrader).FullName);
        return upgrader._IsolatedUpgrade(filePath);
      }
      finally
      {
        AppDomain.Unload(appDomain);
      }
    }
  } /* class IsolatedUpgrader */
} /* namespace Dravodor.JalmeZo.ApplicationServer.ApplicationConfigurationFileUpgrade */
