/*
 * Returns the Fpk plugin from the lazily loaded factory, or null when loading the plugin assembly
 * failed; each access retries the load.
 */
using Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    public class FpkPlugin
    {
        /// <summary>
        /// Используется для работы с fpkplugin.dll
        /// </summary>
        public static IFpkPlugin Instance
        {
            get
            {
                return CryptoPluginFactoryLoader.Instance == null ? null : CryptoPluginFactoryLoader.Instance.FpkPluginFactory;
            }
        }
    }
}
