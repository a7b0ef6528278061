namespace JalmeZo.Web.PluginManager
{
    /// <summary>
    /// Bootstrapper class
    /// </summary>
    public static class PluginBootstrapper
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize()
        {
            // Must run after InitializePlugins has filled Modules, otherwise no plugin views are
            // registered.
            foreach (var a in PluginManager.Current.Modules.Values)
            {
                PrecompiledViews.ApplicationPartRegistry.Register(a);

            }
        }
    }
}
