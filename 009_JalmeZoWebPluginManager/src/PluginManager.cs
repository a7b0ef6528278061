using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.PluginManager
{
    /// <summary>
    /// A class that delegates loading the Plugin Modules
    /// </summary>
    public class PluginManager
    {
        #region Global

        /// <summary>
        /// The internal storage of loaded modules with their assemblies
        /// </summary>
        internal Dictionary<IModule, Assembly> Modules { get; set; }


        /// <summary>
        /// Created on first access through Current.
        /// </summary>
        static PluginManager _Current;

        /// <summary>
        /// Returns the singleton instance of this class
        /// </summary>
        public static PluginManager Current
        {
            get
            {
                return _Current ?? (_Current = new PluginManager());
            }
        }

        public PluginManager()
        {
            // Keys are module instances, so two instances of one module type count as separate
            // keys unless IModule overrides equality.
            Modules = new Dictionary<IModule, Assembly>();
        }
        #endregion

        #region Public Function

        /// <summary>
        /// Returns all Loaed module instances
        /// </summary>
        /// <returns>Returns all loaded module instances</returns>
        public IEnumerable<IModule> GetModules()
        {
            // ToList returns a snapshot, so callers are not iterating the live dictionary.
            return Modules.Select(m=>m.Key).ToList();
        }
       
        /// <summary>
        /// Returns the module indicated by name
        /// </summary>
        /// <param name="name">the name of the module</param>
        /// <returns>return the module indicated by name</returns>
        public IModule GetModule(string name)
        {
            // Names are compared with case. The first match wins, and null is returned when none
            // matches.
            return GetModules().FirstOrDefault(m => m.Name == name);
        }

        /// <summary>
        /// Return the module name of all loade module instances
        /// </summary>
        /// <returns>return the module name of all loade module instances</returns>
        public IEnumerable<string> GetNames()
        {
            return Modules.Select(m => m.Key.Name).ToList();
        }
        #endregion


    }
}
