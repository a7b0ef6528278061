/*
 * Resolves assemblies that the runtime fails to find by searching directories registered at run
 * time. Callers register directories with AddProbingDirectoryPath and call Activate once to hook
 * AppDomain.AssemblyResolve. On each failed load the handler first checks a map of earlier
 * answers. Otherwise it reads assembly names from the .dll and .exe files of directories
 * registered since the last scan, adds them to a list, and loads the first file whose name
 * matches. All shared state is guarded by a lock on the type object.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
    using System;
    using System.Reflection;
    using System.Collections.Generic;
    using System.IO;

    public static class AssemblyResolutionService
    {
        private static bool _Activated = false;
        /// <summary>
        /// Set of normalized directory paths already registered, compared case-insensitively; only
        /// the keys are used, the values are always null.
        /// </summary>
        private static Dictionary<string, object> _AddedProbingPaths = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Directories registered but not yet scanned; a scan empties it, so each directory is read
        /// once.
        /// </summary>
        private static List<string> _DirectoryPaths = new List<string>();
        /// <summary>
        /// Answers per requested full name, compared ordinally, including null for names no file
        /// matched.
        /// </summary>
        private static Dictionary<string, Assembly> _ResolvedAssembliesMap = new Dictionary<string, Assembly>(StringComparer.Ordinal);
        /// <summary>
        /// File path and assembly name of every file read so far, in scan order; it only grows.
        /// </summary>
        private static List<KeyValuePair<string, AssemblyName>> _AssembliesCache;
        private static bool _CacheIsDirty;

        public static void AddProbingDirectoryPath(string directoryPath)
        {
            if (directoryPath == null)
                throw new ArgumentNullException("directoryPath");
            if (directoryPath.Length == 0)
                throw new ArgumentException("Path can not be empty.","directoryPath");

            // Normalizing first lets a relative and an absolute spelling of the same directory
            // collapse to one key.
            directoryPath = Path.GetFullPath(directoryPath);

            lock (typeof(AssemblyResolutionService))
            {
                if (_AddedProbingPaths.ContainsKey(directoryPath))
                    return;

                _AddedProbingPaths.Add(directoryPath, null);
                _DirectoryPaths.Add(directoryPath);
                _CacheIsDirty = true;
            }
        }

        public static void AddProbingDirectoryPath(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");
            AddProbingDirectoryPath(Path.GetDirectoryName(new Uri(assembly.EscapedCodeBase).LocalPath));
        }

        public static void Activate()
        {
            // A second call returns here, so the handler is attached at most once.
            if (_Activated)
                return;

            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            _Activated = true;
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private static void _EnsureAssembliesCacheIsFilled()
        {
            lock (typeof(AssemblyResolutionService))
            {                
                // Rescans only when a directory has been added since the last scan or on first
                // use.
                if (_CacheIsDirty || _AssembliesCache == null)
                {
                    if (_AssembliesCache == null)
                        _AssembliesCache = new List<KeyValuePair<string, AssemblyName>>();

                    foreach (string directoryPath in _DirectoryPaths)
                    {
                        // A missing directory is skipped, and the clear below drops it without a
                        // later retry.
                        if (!Directory.Exists(directoryPath))
                            continue;

                        List<string> filePaths = new List<string>();
                        filePaths.AddRange(Directory.GetFiles(directoryPath, "*.dll", SearchOption.TopDirectoryOnly));
                        // Within a directory, .dll files are listed before .exe files, which fixes
                        // which file wins when both match.
                        filePaths.AddRange(Directory.GetFiles(directoryPath, "*.exe", SearchOption.TopDirectoryOnly));

                        foreach (string filePath in filePaths)
                        {
                            AssemblyName assemblyName;
                            try
                            {
                                assemblyName = AssemblyName.GetAssemblyName(filePath);
                            }
                            catch (Exception)
                            {
                                // Files that are not readable assemblies are skipped.
                                continue;
                            }

                            _AssembliesCache.Add(new KeyValuePair<string, AssemblyName>(filePath, assemblyName));
                        }
                    }
                    _DirectoryPaths.Clear();
                    _CacheIsDirty = false;
                }
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            lock (typeof(AssemblyResolutionService))
            {
                string assemblyName = args.Name;
                Assembly assembly;
                // A repeated request returns the stored answer, even null, without scanning again.
                if (_ResolvedAssembliesMap.TryGetValue(assemblyName, out assembly))
                    return assembly;

                AssemblyName fullAssemblyName = new AssemblyName(assemblyName);
                _EnsureAssembliesCacheIsFilled();

                assembly = null;
                foreach (KeyValuePair<string, AssemblyName> pair in _AssembliesCache)
                {
                    AssemblyName cachedAssemblyName = pair.Value;
                    // The first cached entry the runtime judges to match the requested reference
                    // is loaded from its path, so order of registration decides between
                    // candidates.
                    if (AssemblyName.ReferenceMatchesDefinition(fullAssemblyName, cachedAssemblyName))
                    {
                        assembly = Assembly.LoadFrom(pair.Key);
                        break;
                    }
                }

                // The result is stored even when it is null.
                _ResolvedAssembliesMap.Add(assemblyName, assembly);
                return assembly;
            }
        }
    }
}
