using System;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{    
    /// <summary>
    /// Low-level calls on a context handle. GetParameter and GetParameterB report status through
    /// resultValue, where 0 means success. In SetParameter, data and dataSize describe one buffer
    /// that must stay valid for the call. UsePlugin takes a plugin name such as
    /// ICryptoPluginWrapper.CommandName and returns details in errorInfo, whose Description is
    /// capped at 4095 characters. Among the flags defined here, only
    /// FkpPluginFlagsEnum.CAN_SHOW_GUI concerns the hwnd window.
    /// </summary>
    public interface IFpkPlugin
    {
        /// <summary>
        /// Sets parameter (parameter is defined as a pair - name and value) in plugin for specific FPKCtx object
        /// </summary>
        /// <param name="fpkHandle">Pointer to FPKCtx object</param>
        /// <param name="pluginHandle">Pointer to plugin handle</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="data">Pointer to parameter's data</param>
        int SetParameter(int fpkHandle, int pluginHandle, string parameterName, IntPtr data, int dataSize);

        /// <summary>
        /// Gets plugin's parameter by name
        /// </summary>
        /// <param name="fpkHandle">Pointer to FPKCtx object</param>
        /// <param name="pluginIndex">Plugin's index</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="resultValue">Parameter's value (0 - success code) </param>
        /// <returns>Returns result value in char format</returns>
        string GetParameter(int fpkHandle, int pluginIndex, string parameterName, ref int resultValue);

        /// <summary>
        /// Gets plugin's parameter by name
        /// </summary>
        /// <param name="fpkHandle">Pointer to FPKCtx object</param>
        /// <param name="pluginIndex">Plugin's index</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="resultValue">Parameter's value (0 - success code) </param>
        /// <returns>Returns result value in unsigned char array format</returns>
        byte[] GetParameterB(int fpkHandle, int pluginIndex, string parameterName, ref int resultValue);

        /// <summary>
        /// Gets plugin's name by it's index. Also returns it's flags.
        /// </summary>
        /// <param name="fpkHandle">Pointer to FPKCtx object</param>
        /// <param name="pluginIndex">Plugin's index</param>
        /// <param name="flag">Plugin's flags</param>
        string GetPluginName(int fpkHandle, int pluginIndex, out uint flag);

        /// <summary>
        /// Runs plugin's actions by given name for specific FPK object. (Recomended to use  this methods for new plugins instead of GetParameter(), SetParameter(), GetPluginName())
        /// *Can sign *Can encrypt, *Can unpack data
        /// </summary>
        /// <param name="fpkHandle">Pointer to FPKCtx object</param>
        /// <param name="pluginName">Plugin's pointer to name</param>
        /// <param name="flag">Flags</param>
        /// <param name="profileName">Profile name</param>
        /// <param name="hwnd">GUI window handle (if request)</param>
        /// <param name="errorInfo">Error information</param>
        int UsePlugin(int fpkHandle, string pluginName, uint flag, string profileName, IntPtr hwnd, ref FpkPluginErrorInfo errorInfo);
    }
}
