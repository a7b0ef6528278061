/*
 * Registers the compiled view provider with the hosting environment at most once; the static flag
 * makes repeated Start calls do nothing.
 */
using System.Web.Hosting;

namespace JalmeZo.Web.PluginManager.PrecompiledViews
{
    public static class PreApplicationStartCode
    {
        private static bool _startWasCalled;

        public static void Start()
        {
            if (_startWasCalled)
            {
                return;
            }
            _startWasCalled = true;

            HostingEnvironment.RegisterVirtualPathProvider(new CompiledVirtualPathProvider());
        }
    }
}
