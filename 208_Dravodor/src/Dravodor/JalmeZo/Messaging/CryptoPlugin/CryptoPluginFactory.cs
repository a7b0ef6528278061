/*
 * Hands out two shared objects: the crypto plugins manager wrapper and the FPK plugin. Each get
 * returns that type's lazily created single instance rather than building a new one.
 */
using Dravodor.JalmeZo.Messaging.FpkPluginWrapper;
using Dravodor.JalmeZo.Messaging.CryptoPluginWrap;
namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
	public class CryptoPluginFactory : ICryptoPluginFactory
	{
		/// <summary>
		/// Gets the crypto plugins manager wrapper object
		/// </summary>
		public virtual ICryptoPluginsManagerWrapper CryptoPluginsManagerWrapperFactory
		{
			get
			{
				return CryptoPluginWrap.CryptoPluginsManagerWrapper.Instance;
			}
		}

		/// <summary>
		/// Virtual, like the manager property, so a derived factory can supply a different
		/// IFpkPlugin.
		/// </summary>
		public virtual IFpkPlugin FpkPluginFactory
		{
			get
			{
				return FpkPluginWrapper.FpkPlugin.Instance;
			}
		}
	}
}
