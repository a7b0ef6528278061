/*
 * Loads the FREngine library at run time and obtains its engine object. CreateEngine reads the
 * install folder from an HKLM key (under Wow6432Node in a 64-bit process), loads Bin64 or
 * Bin\FREngine.dll from it, resolves three exports into delegates and calls GetEngineObject to
 * fill the engine field. A failure after the load attempt frees the library, clears the delegates
 * and the engine, and rethrows, so no handle is kept. Engine returns null until CreateEngine has
 * succeeded.
 */
using FREngine;
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OCRHost
{
    internal class EngineLoader
    {
        // FROM https://msdn.microsoft.com/en-us/library/windows/desktop/ms684179(v=vs.85).aspx
        private const uint LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string dllToLoad, IntPtr reserved, uint flags);

        [DllImport("kernel32.dll")]
        private static extern uint GetLastError();

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// The engine is handed back through the ref parameter; the Int32 result is an HRESULT.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate Int32 GetEngineObject(string devSN, ref IEngine engine);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Int32 DeinitializeEngine();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate Int32 DllCanUnloadNow();

        /// <summary>
        /// IntPtr.Zero whenever no library is loaded, including after a failed CreateEngine.
        /// </summary>
        private IntPtr dllHandle = IntPtr.Zero;

        private IEngine _Engine;
        private GetEngineObject getEngineObject;
        private DeinitializeEngine deinitializeEngine;
        private DllCanUnloadNow dllCanUnloadNow;

        public EngineLoader()
        {
        }

        public void CreateEngine()
        {
            RegistryKey abbySoftRegistryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ABBYY\\SDK");
            if (abbySoftRegistryKey != null)
                abbySoftRegistryKey.Dispose();

            bool is64BitProcess = Environment.Is64BitProcess;
            String abbyInstallPath;
            // A 64-bit process reads the key under Wow6432Node, a 32-bit one the plain key; a
            // missing key or value yields null, which the check below turns into an exception.
            if (is64BitProcess)
                abbyInstallPath = _GetInstallPath(@"SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo");
            else
                abbyInstallPath = _GetInstallPath(@"SOFTWARE\DRAVODOR\JalmeZo");
            if (String.IsNullOrWhiteSpace(abbyInstallPath))
                throw new ApplicationException(Resource.ABBYYSDKNotFountText);

            string dllPath;
            if (is64BitProcess)
                dllPath = Path.Combine(abbyInstallPath, @"Bin64\FREngine.dll");
            else
                dllPath = Path.Combine(abbyInstallPath, @"Bin\FREngine.dll");
            
            // The altered-search-path flag makes Windows resolve the DLL's own dependencies from
            // the folder of dllPath rather than from the application folder.
            dllHandle = LoadLibraryEx(dllPath, IntPtr.Zero, LOAD_WITH_ALTERED_SEARCH_PATH);
            int err = Marshal.GetLastWin32Error();

            try
            {
                // Every failed step throws inside the try, so the catch releases the library
                // before the error reaches the caller.
                if (dllHandle == IntPtr.Zero)
                    throw new Exception(String.Format(Resource.CanNotLoadLibText, dllPath));
                IntPtr getEngineObjPtr = GetProcAddress(dllHandle, "GetEngineObject");
                if (getEngineObjPtr == IntPtr.Zero)
                    throw new Exception(Resource.CanNotFindGetEngineObjectFunText);
                IntPtr deinitializeEnginePtr = GetProcAddress(dllHandle, "DeinitializeEngine");
                if (deinitializeEnginePtr == IntPtr.Zero)
                    throw new Exception(Resource.CanNotFindDeinitializeEngineFunText);
                IntPtr dllCanUnloadNowPtr = GetProcAddress(dllHandle, "DllCanUnloadNow");
                if (dllCanUnloadNowPtr == IntPtr.Zero)
                    throw new Exception(Resource.CanNotFindDllCanUnloadNowFunText);

                getEngineObject = (GetEngineObject)Marshal.GetDelegateForFunctionPointer(getEngineObjPtr, typeof(GetEngineObject));
                deinitializeEngine = (DeinitializeEngine)Marshal.GetDelegateForFunctionPointer(deinitializeEnginePtr, typeof(DeinitializeEngine));
                dllCanUnloadNow = (DllCanUnloadNow)Marshal.GetDelegateForFunctionPointer(dllCanUnloadNowPtr, typeof(DllCanUnloadNow));
                                
                string testDeveloperSerialNumber = "<DEVELOPER_SERIAL_NUMBER>";
                // A failing HRESULT becomes an exception here and is handled by the catch like any
                // other failure.
                Int32 hr = getEngineObject(testDeveloperSerialNumber, ref _Engine);
                Marshal.ThrowExceptionForHR(hr);
            }
            catch(Exception ex)
            {
                // The COM wrappers around engine objects have to be collected and finalized before
                // FreeLibrary, since releasing them after the DLL is unloaded would call into code
                // that is no longer mapped.
                _Engine = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();

                // Collecting once more after WaitForPendingFinalizers().
                // There are FREngine's COM-wrappers in the 'living' state.
                GC.Collect();

                FreeLibrary(dllHandle);
                dllHandle = IntPtr.Zero;

                getEngineObject = null;
                deinitializeEngine = null;
                dllCanUnloadNow = null;

                // A licensing failure is recognised only by this text in the message and rewrapped
                // with a readable message; every other error is rethrown unchanged.
                if (ex.Message.Contains(@"ERR_PROT_NO_LICENSES_ON_SERVER"))
                    throw new ApplicationException(Resource.LicenseNotFound, ex);
                else
                    throw;
            }
        }

        /// <summary>
        /// Returns the install path value under the given HKLM key, or null when the key is missing
        /// or the value is not a string.
        /// </summary>
        private string _GetInstallPath(string regKey)
        {
            using (RegistryKey abbySoftRegistryKey = Registry.LocalMachine.OpenSubKey(regKey))
            {
                if (abbySoftRegistryKey != null)
                    return abbySoftRegistryKey.GetValue("ABBYYInstallPath") as String;
            }
            return null;
        }

        public IEngine Engine { get { return _Engine; } }
    }
}
