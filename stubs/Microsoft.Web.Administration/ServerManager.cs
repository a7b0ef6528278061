// Stand-in for Microsoft.Web.Administration (IIS management API, no package serves it), written from
// the callers in 115_DravodorJalmeZoIISConfigurator. Sites and application pools are kept in an XML file
// (IIS_CONFIG_FILE, else applicationHost.xml in the common application data folder) instead of IIS's config.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        readonly string _Path;

        public SiteCollection Sites { get; } = new SiteCollection();
        public ApplicationPoolCollection ApplicationPools { get; } = new ApplicationPoolCollection();

        public ServerManager()
        {
            _Path = Environment.GetEnvironmentVariable("IIS_CONFIG_FILE") ?? System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IIS", "applicationHost.xml");
            if (!File.Exists(_Path)) return;
            XElement root = XElement.Load(_Path);
            foreach (XElement p in root.Elements("pool"))
                ApplicationPools.Add((string)p.Attribute("name")).ManagedRuntimeVersion = (string)p.Attribute("runtime");
            foreach (XElement s in root.Elements("site"))
            {
                Site site = Sites.Add((string)s.Attribute("name"), (string)s.Attribute("path"));
                site.State = (ObjectState)Enum.Parse(typeof(ObjectState), (string)s.Attribute("state"));
                site.ApplicationDefaults.ApplicationPoolName = (string)s.Attribute("pool");
                site.ApplicationDefaults.EnabledProtocols = (string)s.Attribute("protocols");
                foreach (XElement b in s.Elements("binding"))
                {
                    string hash = (string)b.Attribute("hash");
                    site.Bindings.Add(new Binding((string)b.Attribute("protocol"), (string)b.Attribute("info"),
                        hash == null ? null : Convert.FromBase64String(hash), (string)b.Attribute("store")));
                }
            }
        }

        public void CommitChanges()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_Path));
            new XElement("iis",
                ApplicationPools.Select(p => new XElement("pool", new XAttribute("name", p.Name), new XAttribute("runtime", p.ManagedRuntimeVersion ?? ""))),
                Sites.Select(s => new XElement("site", new XAttribute("name", s.Name), new XAttribute("state", s.State),
                    new XAttribute("path", s.Applications["/"].VirtualDirectories["/"].PhysicalPath),
                    new XAttribute("pool", s.ApplicationDefaults.ApplicationPoolName ?? ""),
                    new XAttribute("protocols", s.ApplicationDefaults.EnabledProtocols ?? "http"),
                    s.Bindings.Select(b => new XElement("binding", new XAttribute("protocol", b.Protocol), new XAttribute("info", b.BindingInformation),
                        b.CertificateHash == null ? null : new XAttribute("hash", Convert.ToBase64String(b.CertificateHash)),
                        b.CertificateStoreName == null ? null : new XAttribute("store", b.CertificateStoreName))))))
                .Save(_Path);
        }

        public void Dispose() { }
    }
}
