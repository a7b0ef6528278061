/*
 * Checks the strong-name signatures of the managed DLLs in a directory through the runtime's COM
 * strong-name interface. ValidateModulesStrongName enumerates *.dll files, skips files that
 * _IsNETAssembly rejects, and calls Validate on the rest. Each file that fails or throws is added
 * to a newline-separated list of file names. Validate fetches an IClrStrongName instance from the
 * runtime and forces signature verification, returning true only when the call's HRESULT is zero.
 * No state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;


namespace Dravodor.JalmeZo
{
    /// <summary>
    /// The interface derives from IUnknown only, so its methods are bound by vtable slot and their
    /// order here must match the native interface; moving or removing one shifts every later slot.
    /// The Guid equals the interface id that Validate passes to the runtime.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [ComVisible(false)]
    [ComImport, Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IClrStrongName
    {
        
        /// <summary>
        /// PreserveSig makes each method return its HRESULT as an int instead of throwing, so
        /// callers compare the result with zero themselves.
        /// </summary>
        [PreserveSig]
        int GetHashFromAssemblyFile([MarshalAs(UnmanagedType.LPStr)] string pszFilePath, out int piHashAlg, byte[] pbHash, int cchHash, out int pchHash);

        [PreserveSig]
        int GetHashFromAssemblyFileW([MarshalAs(UnmanagedType.LPWStr)] string pszFilePath, out int piHashAlg, byte[] pbHash, int cchHash, out int pchHash);

        [PreserveSig]
        int GetHashFromBlob(IntPtr pbBlob, int cchBlob, out int piHashAlg, byte[] pbHash, int cchHash, out int pchHash);

        [PreserveSig]
        int GetHashFromFile([MarshalAs(UnmanagedType.LPStr)] string pszFilePath, out int piHashAlg, byte[] pbHash, int cchHash, out int pchHash);

        [PreserveSig]
        int GetHashFromFileW([MarshalAs(UnmanagedType.LPWStr)] string pszFilePath, out int piHashAlg, byte[] pbHash, int cchHash, out int pchHash);

        [PreserveSig]
        int GetHashFromHandle(IntPtr hFile, out int piHashAlg, byte[] pbHash, int cchHash, out int pchHash);

        [PreserveSig]
        int StrongNameCompareAssemblies([MarshalAs(UnmanagedType.LPWStr)] string pwzAssembly1, [MarshalAs(UnmanagedType.LPWStr)] string pwzAssembly2, out int dwResult);

        [PreserveSig]
        int StrongNameFreeBuffer(IntPtr pbMemory);

        [PreserveSig]
        int StrongNameGetBlob([MarshalAs(UnmanagedType.LPWStr)] string pwzFilePath, byte[] pbBlob, ref int pcbBlob);

        [PreserveSig]
        int StrongNameGetBlobFromImage(IntPtr pbBase, int dwLength, byte[] pbBlob, ref int pcbBlob);

        [PreserveSig]
        int StrongNameGetPublicKey([MarshalAs(UnmanagedType.LPStr)] string pszKeyContainer, byte[] pbKeyBlob, int cbKeyBlob, out IntPtr ppbPublicKeyBlob, out int pcbPublicKeyBlob);

        [PreserveSig]
        int StrongNameHashSize(int ulHashAlg, out int cbSize);

        [PreserveSig]
        int StrongNameKeyDelete([MarshalAs(UnmanagedType.LPStr)] string pwzKeyContainer);

        [PreserveSig]
        int StrongNameKeyGen([MarshalAs(UnmanagedType.LPStr)] string pwzKeyContainer, int dwFlags, out IntPtr ppbKeyBlob, out int pcbKeyBlob);

        [PreserveSig]
        int StrongNameKeyGenEx([MarshalAs(UnmanagedType.LPWStr)] string wszKeyContainer, int dwFlags, int dwKeySize, out IntPtr ppbKeyBlob, out int pcbKeyBlob);

        [PreserveSig]
        int StrongNameKeyInstall([MarshalAs(UnmanagedType.LPStr)] string wzKeyContainer, byte[] pbKeyBlob, int cbKeyBlob);

        [PreserveSig]
        int StrongNameSignatureGeneration([MarshalAs(UnmanagedType.LPStr)] string pwzFilePath, [MarshalAs(UnmanagedType.LPStr)] string pwzKeyContainer, byte[] pbKeyBlob, int cbKeyBlob, IntPtr ppbSignatureBlob, out int pcbSignatureBlob);

        [PreserveSig]
        int StrongNameSignatureGenerationEx([MarshalAs(UnmanagedType.LPWStr)] string wszFilePath, [MarshalAs(UnmanagedType.LPWStr)] string wszKeyContainer, byte[] pbKeyBlob, int cbKeyBlob, IntPtr ppbSignatureBlob, out int pcbSignatureBlob, int dwFlags);

        [PreserveSig]
        int StrongNameSignatureSize(byte[] pbPublicKeyBlob, int cbPublicKeyBlob, out int pcbSize);

        [PreserveSig]
        int StrongNameSignatureVerification([MarshalAs(UnmanagedType.LPStr)] string pszFilePath, int dwFlags, out int pdwOutFlags);

        /// <summary>
        /// This is the only member called here; fForceVerification asks the runtime to verify even
        /// where it would otherwise skip verification, and pfWasVerified reports whether
        /// verification took place.
        /// </summary>
        [PreserveSig]
        int StrongNameSignatureVerificationEx([MarshalAs(UnmanagedType.LPWStr)] string wszFilePath, bool fForceVerification, out bool pfWasVerified);

        [PreserveSig]
        int StrongNameTokenFromAssembly([MarshalAs(UnmanagedType.LPStr)] string pwzFilePath, out IntPtr ppbStrongNameToken, out int pcbStrongNameToken);

        [PreserveSig]
        int StrongNameTokenFromAssemblyEx([MarshalAs(UnmanagedType.LPWStr)] string wszFilePath, out IntPtr ppbStrongNameToken, out int pcbStrongNameToken, out IntPtr ppbPublicKeyBlob, out int pcbPublicKeyBlob);

        [PreserveSig]
        int StrongNameTokenFromPublicKey(byte[] pbPublicKeyBlob, int cbPublicKeyBlob, out IntPtr ppbStrongNameToken, out int pcbStrongNameToken);
    }

    internal class StrongNameValidator
    {
        /// <summary>
        /// Returns true when no DLL fails, which includes a directory with no DLLs or only
        /// unmanaged ones. Example: if a.dll fails verification and b.dll throws, the result is
        /// false and failedModule is "a.dll", a newline, then "b.dll". Only the file name is
        /// recorded, so same-named files in different subfolders look alike in the list.
        /// </summary>
        public bool ValidateModulesStrongName(string dir, bool searchInSubFolders, out string failedModule)
        {
            failedModule = string.Empty;
            SearchOption searchOption = searchInSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            bool result = true;

            // Errors from enumerating dir itself, such as a missing directory, fall outside the
            // per-file try and reach the caller.
            var allFiles = Directory.EnumerateFiles(dir, "*.dll", searchOption);
            if (allFiles != null)
				foreach (var fileName in allFiles)
                {
                    try
                    {
                        if (!_IsNETAssembly(fileName))
                            continue;

                        if (!this.Validate(fileName))
                        {
                            // A separator goes before every name except the first.
                            if (!string.IsNullOrWhiteSpace(failedModule))
                                failedModule += Environment.NewLine;
                            
                            failedModule += Path.GetFileName(fileName);
                            result = false;
                        }
                    }
                    catch (Exception)
                    {
                        if (!string.IsNullOrWhiteSpace(failedModule))
                            failedModule += Environment.NewLine;

                        failedModule += Path.GetFileName(fileName);
                        result = false;
                    }
                }
            return result;
        }

        /// <summary>
        /// GetAssemblyName reads only the manifest and throws BadImageFormatException for a file
        /// that is not a managed assembly; only that exception means "not .NET".
        /// </summary>
        private bool _IsNETAssembly(string dllFileName)
        {
            bool result = true;
            try
            {
                // Called only for its exception; the returned name is discarded.
                System.Reflection.AssemblyName.GetAssemblyName(dllFileName);
            }
            catch (BadImageFormatException)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Obtains the interface on every call. A nonzero HRESULT yields false, and exceptions from
        /// obtaining the interface are not caught here.
        /// </summary>
        public bool Validate(string dllFileName)        
        {
            const string CLSIDCLRStrongName =
                "B79B0ACD-F5CD-409b-B5A5-A16244610B92";
            const string IIDIClrStrongName =
                "9FD93CCF-3280-4391-B3A9-96E1CDE77C8D";

            // The CLSID selects the runtime's strong-name implementation and the IID must match
            // the Guid on IClrStrongName for the cast to succeed.
            IClrStrongName impl = (IClrStrongName)RuntimeEnvironment.GetRuntimeInterfaceAsObject(
                new Guid(CLSIDCLRStrongName),
                new Guid(IIDIClrStrongName));

            // wasVerified is not consulted; the HRESULT alone decides the result.
            if (impl.StrongNameSignatureVerificationEx(dllFileName, true, out bool wasVerified) == 0)
                return true;

            return false;
        }

    }
}
