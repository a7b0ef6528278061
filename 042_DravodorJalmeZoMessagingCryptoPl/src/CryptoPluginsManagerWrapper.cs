/*
 * Returns the manager wrapper from the lazily loaded factory, or null when the plugin assembly
 * could not be loaded.
 */
using Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    public class CryptoPluginsManagerWrapper
    {
        public static ICryptoPluginsManagerWrapper Instance
        {
            get
            {
                return CryptoPluginFactoryLoader.Instance == null ? null : CryptoPluginFactoryLoader.Instance.CryptoPluginsManagerWrapperFactory;
            }
        }
    }
}
