// Stand-in for the native OBTELIX signing module (CryptoOBTELIX.dll) that the OBTELIX wrapper of part 199 (RenviLix.Wrapper)
// loads and signs with; written from the wrapper's signing call, made by provider 198 (Dravodor.JalmeZo.Cryptography.OBTELIX).
// The module is not present on this machine: loading it or signing with it fails as an absent native library does.
using System;

namespace CryptoOBTELIX
{
	public static class PluginModule
	{
		static DllNotFoundException _Absent()
		{
			return new DllNotFoundException("Unable to load DLL 'CryptoOBTELIX.dll': The specified module could not be found.");
		}

		/// <summary>Loads the module and returns its handle.</summary>
		public static IntPtr Load()
		{
			throw _Absent();
		}

		/// <summary>Signs data with the module's key; true on success.</summary>
		public static bool Sign(IntPtr module, byte[] data, out byte[] signature)
		{
			throw _Absent();
		}
	}
}
