/*
 * Keeps named connection strings in two stores, one per user and one per machine. Each store is an
 * in-memory dictionary mirrored to a file in isolated storage through DataSerialization's binary
 * formatter. The static members lock the type and work across both stores: lookups try the user
 * store first, names must be unique across both, and merged listings let machine entries win.
 * Changes only mark a store dirty. Files are written by Save, which also runs at process exit
 * through a handler hooked the first time either store is accessed. ResolveConnectionString
 * expands a connection string that refers to a stored entry by name.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.IsolatedStorage;
using System.Collections;
using System.Collections.Specialized;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
// Rather than using the System.Configuration classes, these classes
// opt to store their settings in the more lightweight form of simple
// property bags, serialized via IsolatedStorage.
[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
[SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
public static class KnownConnectionStringsRegistry
{
    /// <summary>
    /// Key inside a connection string whose value names an entry of this registry; see
    /// ResolveConnectionString.
    /// </summary>
    public static class ConnectionStringKeys
    {
        public const string KnownConnectionString = "KnownConnectionString";
    }

    public enum Scope { User, Machine }

    public struct ConnectionStringAndScope
    {
        public readonly string ConnectionString;
        public readonly Scope Scope;
        public ConnectionStringAndScope(string connectionString, Scope scope)
        {
            this.ConnectionString = connectionString;
            this.Scope = scope;
        }
    }

    /// <summary>
    /// In-memory copy of one store's file; _Dirty records changes that Save has not written yet,
    /// and every member locks the instance.
    /// </summary>
    private abstract class Storage
    {
        protected Dictionary<string, string> Registry;
        private bool _Dirty;

        /// <summary>
        /// Loads the file at construction, calling the abstract OpenIsolatedStorageFile before the
        /// subclass constructor runs; the overrides here use no instance state.
        /// </summary>
        public Storage() { Reload(); }

        public void Invalidate() { _Dirty = true; }

        [System.Diagnostics.DebuggerHidden]
        public void Reload()
        {
            // The file is opened with OpenOrCreate; when it holds no readable dictionary, Import
            // throws and the store starts empty instead of failing.
            using (IsolatedStorageFile file = OpenIsolatedStorageFile())
            using (Stream stream = _GetIsolatedStorageFileStream(file, FileAccess.Read))
            lock (this)
            {
                try
                {
                    Import(stream);
                }
                catch (Exception e)
                {
                    TraceSource.Instance.TraceVerbose("Minor exception: " + e.ToString());
                    Registry = new Dictionary<string, string>();
                }
                // Import marks the store dirty, so the flag is reset here because the content now
                // matches the file.
                _Dirty = false;
            }
        }

        public void Save()
        {
            // Nothing is written unless something changed since the last load or save.
            lock (this)
            if (_Dirty)
            {
                using (IsolatedStorageFile file = OpenIsolatedStorageFile())
                using (Stream stream = _GetIsolatedStorageFileStream(file, FileAccess.Write))
                {
                    Export(stream);
                    // The stream is not truncated on open, so a shorter content would otherwise
                    // leave old bytes behind: writing 300 bytes over a 500-byte file would keep
                    // 200 stale ones.
                    stream.SetLength(stream.Position);
                }
                _Dirty = false;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        public void Import(Stream stream)
        {
            lock (this)
            {
                // Replaces the whole dictionary and marks it dirty, so the next Save writes the
                // imported content.
                Registry = (Dictionary<string, string>)DataSerialization.Formatter.Deserialize(stream);
            }
            Invalidate();
        }

        public void Export(Stream stream)
        {
            lock (this)
            {
                DataSerialization.Formatter.Serialize(stream, Registry);
            }
        }

        private IsolatedStorageFileStream _GetIsolatedStorageFileStream(
                IsolatedStorageFile file, FileAccess fileAccess
            )
        {
            // Both stores use this one file name; the isolated store that opens it decides whether
            // it is the user or the machine copy.
            return new IsolatedStorageFileStream("Known connection strings registry.bin",
                                                 FileMode.OpenOrCreate,
                                                 fileAccess, file);
        }

        protected abstract IsolatedStorageFile OpenIsolatedStorageFile();

        /// <summary>
        /// Returns a copy, so callers can change it freely; the copy uses the default
        /// case-sensitive string comparer.
        /// </summary>
        public Dictionary<string, string> ConnectionStrings
        { get { lock (this) return new Dictionary<string, string>(Registry); } }

        public void Add(string name, string connectionString)
        {
            // A duplicate name makes Dictionary.Add throw ArgumentException before the store is
            // marked dirty.
            lock (this) Registry.Add(name, connectionString);
            Invalidate();
        }

        public void Remove(string name)
        {
            bool invalidateRequired;
            // Only a removal that found the name marks the store dirty.
            lock (this) invalidateRequired = Registry.Remove(name);
            if (invalidateRequired)
                Invalidate();
        }

        public void Clear()
        {
            lock (this)
            {
                if (Registry.Count != 0)
                    Invalidate();
                Registry.Clear();
            }
        }

        public bool Contains(string name)
        { lock (this) return Registry.ContainsKey(name); }

        public string GetConnectionString(string name)
        {
            string connectionString;
            lock (this) Registry.TryGetValue(name, out connectionString);
            // A missing name gives a null value, which is passed on to ComplementConnectionString;
            // the static lookups treat a null result as not found.
            return ConnectionString.ComplementConnectionString(connectionString);
        }

        public void Change(string name, string connectionString)
        {
            lock (this)
            {
                // Contains takes the same lock again, which the re-entrant monitor allows.
                if (!Contains(name))
                    throw new ArgumentException(Resource.UnknownNameOfKnownServer, "name");

                Registry[name] = connectionString;
                Invalidate();
            }
        }

        /// <summary>
        /// Removes the whole isolated store of the assembly, not only the registry file.
        /// </summary>
        public void Uninstall()
        {
            using (IsolatedStorageFile file = OpenIsolatedStorageFile())
                file.Remove();
        }
    }

    private class UserStorage : Storage
    {
        // Thread-safe singleton
        public static readonly UserStorage Instance = new UserStorage();

        protected override IsolatedStorageFile OpenIsolatedStorageFile()
        { return IsolatedStorageFile.GetUserStoreForAssembly(); }
    }

    private class MachineStorage : Storage
    {
        // Thread-safe singleton
        public static readonly MachineStorage Instance = new MachineStorage();

        protected override IsolatedStorageFile OpenIsolatedStorageFile()
        { return IsolatedStorageFile.GetMachineStoreForAssembly(); }
    }

    /// <summary>
    /// Touching either store first runs ProcessExitHandler's static constructor, which subscribes
    /// the exit handler once per application domain.
    /// </summary>
    private static Storage _UserStorageProperty
    {
        get
        {
            ProcessExitHandler.Activate();
            return UserStorage.Instance;
        }
    }

    private static Storage _MachineStorageProperty
    {
        get
        {
            ProcessExitHandler.Activate();
            return MachineStorage.Instance;
        }
    }

    private class ProcessExitHandler
    {
        static ProcessExitHandler()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
        }

        /// <summary>
        /// Empty; calling it only forces the static constructor above to run first.
        /// </summary>
        public static void Activate() { }
    }

    private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
    {
        // Unsaved changes of both stores are written at exit; errors are traced because no caller
        // can receive them.
        try { Save(); }
        catch (Exception exc) { TraceSource.Instance.TraceError(exc.ToString()); }
    }

    private static Storage _GetStorageFromScope(Scope scope)
    {
        switch (scope)
        {
            case Scope.User: return _UserStorageProperty;
            case Scope.Machine: return _MachineStorageProperty;
            default: throw new ArgumentOutOfRangeException("scope");
        }
    }

    public static void Reload()
    {
        // Every static member locks the type, so multi-step operations across the two stores do
        // not interleave.
        lock (typeof(KnownConnectionStringsRegistry))
        {
            // Rereads both files, discarding unsaved changes.
            _UserStorageProperty.Reload();
            _MachineStorageProperty.Reload();
        }
    }

    public static void Save()
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            _UserStorageProperty.Save();
            _MachineStorageProperty.Save();
        }
    }

    public static void Import(Stream stream)
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            // The user dictionary is read first and then the machine one from the same stream,
            // matching the order Export writes them, so an exported stream can be imported again.
            _UserStorageProperty.Import(stream);
            _MachineStorageProperty.Import(stream);
        }
    }

    public static void Export(Stream stream)
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            _UserStorageProperty.Export(stream);
            _MachineStorageProperty.Export(stream);
        }
    }

    public static bool Contains(string name)
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            ValidateName(name);
            // A name counts as taken if either store holds it.
            return _UserStorageProperty.Contains(name)
                || _MachineStorageProperty.Contains(name);
        }
    }

    public static void Add(string name, string connectionString, Scope scope)
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            // Names must be unique across both stores, not just within the target scope.
            if (Contains(name))
                throw new InvalidOperationException(Resource.ConnectionStringWithSameNameExists);

            _GetStorageFromScope(scope).Add(name, connectionString);
        }
    }

    public static void Remove(string name)
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            // The name is removed from whichever store has it; a missing name is ignored.
            _UserStorageProperty.Remove(name);
            _MachineStorageProperty.Remove(name);
        }
    }

    public static void Clear()
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            _UserStorageProperty.Clear();
            _MachineStorageProperty.Clear();
        }
    }

    public static string GetConnectionString(string name)
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            ValidateName(name);
            string connectionString = _UserStorageProperty.GetConnectionString(name);
            // The user store is consulted first, and the machine store only when the user lookup
            // yields null.
            if (connectionString == null)
                connectionString = _MachineStorageProperty.GetConnectionString(name);
            return connectionString;
        }
    }
    public static Dictionary<string, string> ConnectionStrings
    {
        get
        {
            lock (typeof(KnownConnectionStringsRegistry))
            {
                Dictionary<string, string> userDict = _UserStorageProperty.ConnectionStrings;
                Dictionary<string, string> dict = _MachineStorageProperty.ConnectionStrings;
                // The loop walks a copy, so the user store can change inside it. On a name clash
                // the machine entry wins, and the clashing user entry is removed from the user
                // store; this marks the store dirty, so the next Save deletes the entry from the
                // file. Example: both stores holding "Prod" yields the machine value and drops the
                // user one.
                foreach (KeyValuePair<string, string> entry in userDict)
                {
                    // Conflicts are silently resolved in favor of machine-wide connection strings
                    try { dict.Add(entry.Key, entry.Value); }
                    catch (ArgumentException e)
                    {
                        // NOTE: Any undocumented ArgumentException will be traced as an error.
                        TraceSource.Instance.TraceError(e.ToString());
                        _UserStorageProperty.Remove(entry.Key);
                    }
                }
                return dict;
            }
        }
    }

    public static Dictionary<string, ConnectionStringAndScope> ConnectionStringsAndScopes
    {
        get
        {
            lock (typeof(KnownConnectionStringsRegistry))
            {
                Dictionary<string, string> userDict = _UserStorageProperty.ConnectionStrings;
                Dictionary<string, string> machineDict = _MachineStorageProperty.ConnectionStrings;

                // The merged dictionary ignores case, so machine "Prod" and user "prod" also clash
                // here, although the store copies compare names case-sensitively.
                Dictionary<string, ConnectionStringAndScope> dict = new Dictionary<string, ConnectionStringAndScope>(
                        userDict.Count + machineDict.Count,
                        StringComparer.OrdinalIgnoreCase
                    );
                // Machine values are stored as read, while user values pass through
                // ComplementConnectionString below.
                foreach (KeyValuePair<string, string> entry in machineDict)
                    dict[entry.Key] = new ConnectionStringAndScope(entry.Value, Scope.Machine);

                foreach (KeyValuePair<string, string> entry in userDict)
                {
                    // Conflicts are silently resolved in favor of machine-wide connection strings
                    try
                    {
                        // An ArgumentException thrown by ComplementConnectionString is caught as
                        // well and also removes the user entry.
                        string connectionString = ConnectionString.ComplementConnectionString(entry.Value);
                        dict.Add(entry.Key, new ConnectionStringAndScope(connectionString, Scope.User));
                    }
                    catch (ArgumentException e)
                    {
                        // NOTE: Any undocumented ArgumentException will be traced as an error.
                        TraceSource.Instance.TraceError(e.ToString());
                        _UserStorageProperty.Remove(entry.Key);
                    }
                }
                return dict;
            }
        }
    }

    public static void ValidateName(string name)
    {
        // An empty name is reported as ArgumentNullException too.
        if (String.IsNullOrEmpty(name))
            throw new ArgumentNullException("name", Resource.KnownConnectionStringIsEmpty);
    }

    /// <summary>
    /// A null newName, newConnectionString or newScope leaves that property as it is. The steps run
    /// in the order scope, value, name, so each step still finds the entry under its old name in
    /// its current store. Example: with "A" in the user store, Change("A", "B", "x", Scope.Machine)
    /// moves A to the machine store, sets its value to x there, then renames it to B.
    /// </summary>
    public static void Change(string name, string newName, string newConnectionString, Scope? newScope)
    {
        lock (typeof(KnownConnectionStringsRegistry))
        {
            ValidateName(name);

            if (newName != null)
            {
                ValidateName(newName);
                if (newName != name && Contains(newName))
                    throw new ArgumentException(String.Format(Resource.ConnectionStringWithNameExists, newName), "newName");
            }

            Scope scope;
            // A name found in neither store ends up as machine scope with a null value.
            string connectionString = _UserStorageProperty.GetConnectionString(name);
            if (connectionString == null)
            {
                connectionString = _MachineStorageProperty.GetConnectionString(name);
                scope = Scope.Machine;
            }
            else
            {
                scope = Scope.User;
            }

            if (newScope.HasValue && newScope.Value != scope)
            {
                _GetStorageFromScope(scope).Remove(name);
                // The move removes before adding, so the name never sits in both stores; later
                // steps use the new scope.
                _GetStorageFromScope(newScope.Value).Add(name, connectionString);
                scope = newScope.Value;
            }

            if (newConnectionString != null && newConnectionString != connectionString)
            {
                // Storage.Change throws ArgumentException if the name is not in that store.
                _GetStorageFromScope(scope).Change(name, newConnectionString);
                connectionString = newConnectionString;
            }

            if (newName != null && newName != name)
            {
                Storage storage = _GetStorageFromScope(scope);
                storage.Remove(name);
                // Renaming is a remove followed by an add in the final scope.
                storage.Add(newName, connectionString);
            }
        }
    }

    /// <summary>
    /// Expands a connection string that names a registry entry: the entry's keys are taken, and
    /// every other key of the input overrides or extends them. Example: an input naming Prod and
    /// setting Timeout gives Prod's keys with Timeout taken from the input.
    /// </summary>
    public static string ResolveConnectionString(string connectionString)
    {
        StringDictionary parseResult = ConnectionString.Parse(connectionString);
        string knownConnectionStringName = parseResult[ConnectionStringKeys.KnownConnectionString];
        // Input without the reference key is returned unchanged.
        if (String.IsNullOrEmpty(knownConnectionStringName))
            return connectionString;

        StringDictionary knownParseResult = ConnectionString.Parse(
            KnownConnectionStringsRegistry.GetConnectionString(knownConnectionStringName)
        );
        foreach (DictionaryEntry value in parseResult)
        {
            string key = (string)value.Key;
            string val = (string)value.Value;
            // The reference key itself is matched case-insensitively and left out of the result.
            if (string.Compare(key, ConnectionStringKeys.KnownConnectionString, StringComparison.OrdinalIgnoreCase) != 0)
                knownParseResult[key] = val;
        }
        return ConnectionString.Compile(knownParseResult);
    }

    private static void Uninstall()
    {
        _UserStorageProperty.Uninstall();
        _MachineStorageProperty.Uninstall();
    }

    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    internal class Installer : System.Configuration.Install.Installer
    {
        public override void Uninstall(IDictionary savedState)
        {
            // Errors are traced and swallowed, so the rest of the uninstall still runs.
            try { KnownConnectionStringsRegistry.Uninstall(); }
            catch (Exception e) { System.Diagnostics.Trace.WriteLine(e); }
            base.Uninstall(savedState);
        }
    }
}
}
