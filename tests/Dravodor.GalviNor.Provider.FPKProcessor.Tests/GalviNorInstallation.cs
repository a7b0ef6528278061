using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace Dravodor.GalviNor.Provider.FPKProcessor.Tests
{
    /// <summary>
    /// GalviNor installed in a folder of its own: its settings file (GalviNor.ini) with the host address and the box,
    /// queue, client, route and bad folders under it, found through HKLM\SOFTWARE\GalviNor (Path); removed again on Dispose.
    /// </summary>
    public sealed class GalviNorInstallation : IDisposable
    {
        public const string HostAddress = "C:UA/ADMD:GALVINOR/PRMD:DRAVODOR/ORG:TEST/PN:_$$HOST";

        public GalviNorInstallation()
        {
            Folder = Path.Combine(Path.GetTempPath(), "galvinor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            StringBuilder ini = new StringBuilder("[COMMON]\r\n#ADDRESS_HOST=" + HostAddress + "\r\n#VERSION=5.1\r\n");
            foreach (string folder in new[] { "BOX", "QUEUE", "CLIENT", "ROUTE", "BAD" })
            {
                Directory.CreateDirectory(Path.Combine(Folder, folder));
                ini.Append("#" + folder + "_DIR=" + Path.Combine(Folder, folder) + "\r\n");
            }
            File.WriteAllText(Path.Combine(Folder, "GalviNor.ini"), ini.ToString(), Encoding.GetEncoding(1251));
            // Written out at once (Mono keeps a changed key in memory until a timer writes it): GalviNor's programs are other processes.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GalviNor"))
            {
                key.SetValue("Path", Folder);
                key.Flush();
            }
        }

        public string Folder { get; private set; }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\GalviNor", false);
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
