using System;
using System.Threading;
using System.Reflection;
using System.IO;

namespace Dravodor.Deployment.InstallRetinue.MSI
{
  /// <summary>
  /// Swap in application directory for resolving assemblies while within a MSI installation context that relies on WIN32 API functionality
  /// This class works around the issue that the CurrentDirectory is set to the Windows directory during MSI installation, which prevents the default
  /// resolver to look in the directory where the MSI assembly is located, which contradicts universally accepted behavior of resolving assemblies.
  /// </summary>
  public class MSIAssemblyLoadFix : IDisposable
  {
    /// <summary>
    /// Counts live instances across the domain. Only the first instance registers the resolver.
    /// </summary>
    private static int _ApplicationCount = 0;

    private bool _Applied = false;
    private static MSIAssemblyLoadFix _Registered = null;
    private string _ApplicationFolder;
    public MSIAssemblyLoadFix()
    {
      if (Interlocked.Increment(ref _ApplicationCount) != 1)
        return;

      // The calling assembly's folder is where the dependencies are probed.
      _ApplicationFolder = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
      // If that folder is already the domain base directory, the default probing already covers
      // it.
      if (_ApplicationFolder == AppDomain.CurrentDomain.BaseDirectory.Trim(Path.DirectorySeparatorChar))
        return;
      AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
      _Applied = true;
      _Registered = this;
    }

    Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
      try
      {
        // Only a "<name>.dll" beside the caller is tried. It is loaded only if its identity
        // matches the requested reference.
        AssemblyName an = new AssemblyName(args.Name);
        string name = an.Name;
        string assemblyLocation = Path.Combine(_ApplicationFolder, name + ".dll");
        if (File.Exists(assemblyLocation))
        {
          AssemblyName san = AssemblyName.GetAssemblyName(assemblyLocation);
          if (AssemblyName.ReferenceMatchesDefinition(an, san))
            return Assembly.LoadFrom(assemblyLocation);
        }
      }
      catch { }
      // Null lets the runtime continue its normal failure path. Errors while probing are also
      // turned into null.
      return null;
    }

    public void Dispose()
    {
      // Only the disposal that brings the count back to zero can unregister.
      if (Interlocked.Decrement(ref _ApplicationCount) != 0)
        return;
      if (_Registered == null)
        return;
      AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(_Registered.CurrentDomain_AssemblyResolve);
      _Registered = null;
    }

  }
}
