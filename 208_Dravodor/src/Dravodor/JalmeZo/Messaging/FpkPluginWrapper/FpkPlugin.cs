/*
 * Keeps one FpkPlugin per process, created on the first read of Instance and reused afterwards.
 */
using Dravodor.JalmeZo.Messaging.CryptoPlugin;

namespace Dravodor.JalmeZo.Messaging.FpkPluginWrapper
{
	public partial class FpkPlugin : IFpkPlugin
	{
		private static FpkPlugin _FpkPlugin;

		public static FpkPlugin Instance
		{
			get
			{
				if (_FpkPlugin == null)
					_FpkPlugin = new FpkPlugin();

				return _FpkPlugin;
			}
		}
	}
}
