// Stand-in for Microsoft.Web.Administration (IIS management API), written from the callers in
// 115_DravodorJalmeZoIISConfigurator: a web site with its bindings, root application and run state.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Web.Administration
{
    public enum ObjectState { Starting, Started, Stopping, Stopped, Unknown }

    public class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
        public string EnabledProtocols { get; set; }
    }

    public class VirtualDirectory
    {
        public string Path { get; set; }
        public string PhysicalPath { get; set; }
    }

    public class Application
    {
        public string Path { get; set; }
        public List<VirtualDirectory> VirtualDirectoriesList { get; } = new List<VirtualDirectory>();
        public VirtualDirectoryCollection VirtualDirectories { get { return new VirtualDirectoryCollection(VirtualDirectoriesList); } }
    }

    public class VirtualDirectoryCollection
    {
        readonly List<VirtualDirectory> _Items;
        internal VirtualDirectoryCollection(List<VirtualDirectory> items) { _Items = items; }
        public VirtualDirectory this[string path] { get { return _Items.FirstOrDefault(d => d.Path == path); } }
    }

    public class ApplicationCollection : List<Application>
    {
        public Application this[string path] { get { return this.FirstOrDefault(a => a.Path == path); } }
    }

    public class Site
    {
        public string Name { get; set; }
        public ObjectState State { get; internal set; } = ObjectState.Started;
        public BindingCollection Bindings { get; } = new BindingCollection();
        public ApplicationCollection Applications { get; } = new ApplicationCollection();
        public ApplicationDefaults ApplicationDefaults { get; } = new ApplicationDefaults();

        public ObjectState Start() { return State = ObjectState.Started; }
        public ObjectState Stop() { return State = ObjectState.Stopped; }
    }

    public class SiteCollection : List<Site>
    {
        public Site this[string name] { get { return this.FirstOrDefault(s => s.Name == name); } }

        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            Site site = Add(name, physicalPath);
            site.Bindings.Add(bindingInformation, bindingProtocol);
            return site;
        }

        internal Site Add(string name, string physicalPath)
        {
            Site site = new Site { Name = name };
            Application root = new Application { Path = "/" };
            root.VirtualDirectoriesList.Add(new VirtualDirectory { Path = "/", PhysicalPath = physicalPath });
            site.Applications.Add(root);
            Add(site);
            return site;
        }
    }

    public class ApplicationPool
    {
        public string Name { get; set; }
        public string ManagedRuntimeVersion { get; set; }
    }

    public class ApplicationPoolCollection : List<ApplicationPool>
    {
        public ApplicationPool this[string name] { get { return this.FirstOrDefault(p => p.Name == name); } }

        public ApplicationPool Add(string name)
        {
            ApplicationPool pool = new ApplicationPool { Name = name };
            Add(pool);
            return pool;
        }
    }
}
