using System;

namespace RenviLix
{
	/// <summary>
	/// The wrapper's signing call, which the OBTELIX provider (198) makes and no part held. The vendor's module is loaded
	/// on the first call; a module that cannot be loaded is kept as the wrapper's initialization error, which every call
	/// then reports (_CheckInitialization).
	/// </summary>
	public partial class Wrapper
	{
		public bool Sign(byte[] data, out byte[] signature)
		{
			if (hPluginModule == default && !_InitializationFailed)
			{
				try
				{
					hPluginModule = CryptoOBTELIX.PluginModule.Load();
				}
				catch (DllNotFoundException ex)
				{
					_SetInitializationException(ex.Message);
				}
			}
			_CheckInitialization();
			return CryptoOBTELIX.PluginModule.Sign(hPluginModule, data, out signature);
		}
	}
}
