using System;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;
using Dravodor.JalmeZo.Messaging.CryptoPluginWrap;

namespace Dravodor.JalmeZo.Messaging.FpkPluginWrapper
{
	/// <summary>
	/// The members of IFpkPlugin that the wrapper's file lacks; each hands the call to fpkplugin.dll.
	/// </summary>
	public partial class FpkPlugin
	{
		public virtual int SetParameter(int fpkHandle, int pluginHandle, string parameterName, IntPtr data, int dataSize)
		{
			return CryptoPluginsManagerFunctions.FpkSetParameter(fpkHandle, pluginHandle, parameterName, data, dataSize);
		}

		public virtual string GetParameter(int fpkHandle, int pluginIndex, string parameterName, ref int resultValue)
		{
			return CryptoPluginsManagerFunctions.FpkGetParameter(fpkHandle, pluginIndex, parameterName, ref resultValue);
		}

		public virtual byte[] GetParameterB(int fpkHandle, int pluginIndex, string parameterName, ref int resultValue)
		{
			return CryptoPluginsManagerFunctions.FpkGetParameterB(fpkHandle, pluginIndex, parameterName, ref resultValue);
		}

		public virtual string GetPluginName(int fpkHandle, int pluginIndex, out uint flag)
		{
			return CryptoPluginsManagerFunctions.FpkGetPluginName(fpkHandle, pluginIndex, out flag);
		}

		public virtual int UsePlugin(int fpkHandle, string pluginName, uint flag, string profileName, IntPtr hwnd, ref FpkPluginErrorInfo errorInfo)
		{
			int resultCode, extResultCode;
			string description;
			int result = CryptoPluginsManagerFunctions.FpkUsePlugin(fpkHandle, pluginName, flag, profileName, hwnd, out resultCode, out extResultCode, out description);
			if (errorInfo != null)
			{
				errorInfo.ResultCode = resultCode;
				errorInfo.ExtResultCode = extResultCode;
				// The description is capped at 4095 characters (IFpkPlugin).
				errorInfo.Description = description != null && description.Length > 4095 ? description.Substring(0, 4095) : description;
			}
			return result;
		}
	}
}
