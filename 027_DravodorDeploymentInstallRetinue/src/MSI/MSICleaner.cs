using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Dravodor.Deployment.InstallRetinue.MSI
{
  /// <summary>
  /// Attempt to clean MSI directory of unnecessary files.
  /// </summary>
  public static class MSICleaner
  {
    /// <summary>
    /// Register cleaning hooks and initialize auxilliary data.
    /// </summary>
    static MSICleaner()
    {
      // Keys record the folders to clean; values are unused.
      _FoldersToClean = new Dictionary<string, object>();
      // Clean again when the process or domain ends, catching files created after the last
      // explicit clean.
      AppDomain.CurrentDomain.ProcessExit += _CurrentDomain_Clean;
      AppDomain.CurrentDomain.DomainUnload += _CurrentDomain_Clean;
    }

    /// <summary>
    /// Synchronized, because ProcessExit and DomainUnload may both fire.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    static void _CurrentDomain_Clean(object sender, EventArgs e)
    {
      if (_FoldersToClean == null)
        return;
      foreach (KeyValuePair<string, object> de in _FoldersToClean)
        _CleanFolder(de.Key);
      _FoldersToClean.Clear();
    }

    private static Dictionary<string, object> _FoldersToClean;

    private static void _RemoveFiles(string folder, string searchPattern)
    {
      // Searches subfolders too. One file that cannot be deleted does not stop the rest.
      string[] files = Directory.GetFiles(folder, searchPattern, SearchOption.AllDirectories);
      for (int i = 0; i < files.Length; ++i)
      {
        try { File.Delete(files[i]); }
        catch { }
      }
    }

    private static void _CleanFolder(string folder)
    {
      _RemoveFiles(folder, "TBD*.tmp");
    }

    /// <summary>
    /// Attempt to clean MSI directory of unnecessary files.
    /// This method is called when root folder contents is about to be deleted/replaced or after a MSI installation has completed.
    /// </summary>
    public static void Clean(InstallContext installContext)
    {
      // The context or its parameters may be absent, e.g. when the constructor runs before Context
      // is set. Nothing is cleaned then.
      if (installContext == null)
        return;
      if (installContext.Parameters == null)
        return;
      string assemblyPath = installContext.Parameters["assemblypath"];
      if (string.IsNullOrEmpty(assemblyPath))
        return;
      string folder = Path.GetDirectoryName(assemblyPath);
      // Register the folder before cleaning it, so it is retried at exit even if this pass leaves
      // files behind.
      _FoldersToClean[folder] = null;
      _CleanFolder(folder);
    }
  }

  /// <summary>
  /// Wrapper installer class for MSI.
  /// </summary>
  [RunInstaller(true)]
  public class Installer : System.Configuration.Install.Installer
  {
    private System.ComponentModel.IContainer components = null;

    #region Constructors & Initializers

    /// <summary>
    /// Constructor.
    /// </summary>
    public Installer()
    {
      // This call is required by the Windows Form Designer.
      InitializeComponent();

      // Initialize
      _Initialize();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="container">Container.</param>
    public Installer(System.ComponentModel.IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);

      // This call is required by the Windows Form Designer.
      InitializeComponent();

      // Initialize
      _Initialize();
    }

    /// <summary>
    /// Attach event handlers, other preparations, etc.
    /// </summary>
    private void _Initialize()
    {
      // Cleans as soon as the installer is constructed. This only has an effect if a context with
      // "assemblypath" is already present.
      _Clean();
    }
    #endregion

    #region Custom installation methods

    /// <summary>
    /// Clean the MSI directory, if applicable.
    /// </summary>
    private void _Clean()
    {
      MSICleaner.Clean(this.Context);
    }
    #endregion

    /// <summary>
    /// Clean the MSI directory before commiting an installation.
    /// </summary>
    public override void Install(System.Collections.IDictionary stateSaver)
    {
      // Cleans before the base install runs.
      _Clean();
      base.Install(stateSaver);
    }

    /// <summary>
    /// Clean the MSI after an uninstallation.
    /// </summary>
    public override void Uninstall(System.Collections.IDictionary savedState)
    {
      // Cleans after the base uninstall so files produced during it are removed too.
      base.Uninstall(savedState);
      _Clean();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
    }
    #endregion
  }
}
