/*
 * Supplies the two plugin entry objects created from the loaded assembly.
 */
namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    public interface ICryptoPluginFactory
    {
        ICryptoPluginsManagerWrapper CryptoPluginsManagerWrapperFactory { get; }
        IFpkPlugin FpkPluginFactory { get; }
    }
}
