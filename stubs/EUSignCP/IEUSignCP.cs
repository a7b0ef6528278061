// Stand-in for IIT's .NET interface to its signing library (EUSignCP.IEUSignCP), which no package registry serves; written
// from the calls of part 066 (Dravodor.JalmeZo.Cryptography.IIT.GARRANIA), with only the members it calls. The interface
// hands each call to the native library EUSignCP.dll, which is not present on this machine: every call fails as the
// first call into an absent native library does (DllNotFoundException).
using System;

namespace EUSignCP
{
	public static partial class IEUSignCP
	{
		public const int EU_ERROR_NONE = 0;

		static DllNotFoundException _Absent()
		{
			return new DllNotFoundException("Unable to load DLL 'EUSignCP.dll': The specified module could not be found.");
		}

		public static bool IsInitialized() { throw _Absent(); }
		public static int Initialize() { throw _Absent(); }
		public static void SetUIMode(bool uiMode) { throw _Absent(); }
		public static string GetErrorDesc(int error) { throw _Absent(); }
		public static int SetRuntimeParameter(string name, int value) { throw _Absent(); }

		public static int GetFileStoreSettings(out string path, out bool checkCRLs, out bool autoRefresh, out bool ownCRLsOnly,
			out bool fullAndDeltaCRLs, out bool autoDownloadCRLs, out bool saveLoadedCerts, out int expireTime) { throw _Absent(); }
		public static int SetFileStoreSettings(string path, bool checkCRLs, bool autoRefresh, bool ownCRLsOnly,
			bool fullAndDeltaCRLs, bool autoDownloadCRLs, bool saveLoadedCerts, int expireTime) { throw _Absent(); }
		public static int GetCMPSettings(out bool useCMP, out string address, out string port, out string commonName) { throw _Absent(); }
		public static int SetCMPSettings(bool useCMP, string address, string port, string commonName) { throw _Absent(); }
		public static int GetTSPSettings(out bool getStamps, out string address, out string port) { throw _Absent(); }
		public static int SetTSPSettings(bool getStamps, string address, string port) { throw _Absent(); }
		public static int GetOCSPSettings(out bool useOCSP, out bool beforeStore, out string address, out string port) { throw _Absent(); }
		public static int SetOCSPSettings(bool useOCSP, bool beforeStore, string address, string port) { throw _Absent(); }
		public static int GetOCSPAccessInfoModeSettings(out bool enabled) { throw _Absent(); }
		public static int SetOCSPAccessInfoModeSettings(bool enabled) { throw _Absent(); }
		public static int GetLDAPSettings(out bool useLDAP, out string address, out string port, out bool anonymous,
			out string user, out string password) { throw _Absent(); }
		public static int SetLDAPSettings(bool useLDAP, string address, string port, bool anonymous, string user, string password) { throw _Absent(); }
		public static int GetProxySettings(out bool useProxy, out bool anonymous, out string address, out string port,
			out string user, out string password, out bool savePassword) { throw _Absent(); }
		public static int SetProxySettings(bool useProxy, bool anonymous, string address, string port, string user,
			string password, bool savePassword) { throw _Absent(); }

		public static bool IsPrivateKeyReaded() { throw _Absent(); }
		public static int GetPrivatekeyMedia(out EU_KEY_MEDIA keyMedia) { throw _Absent(); }
		public static int ReadPrivateKey(EU_KEY_MEDIA keyMedia, out EU_CERT_OWNER_INFO info) { throw _Absent(); }
		public static int ReadPrivateKeyFile(string fileName, string password, out EU_CERT_OWNER_INFO info) { throw _Absent(); }
		public static void ResetPrivateKey() { throw _Absent(); }
		public static void ShowOwnCertificate() { throw _Absent(); }

		public static int HashDataContinue(byte[] data) { throw _Absent(); }
		public static int HashDataEnd(out byte[] hash) { throw _Absent(); }
		public static int SignHash(byte[] hash, out byte[] sign) { throw _Absent(); }

		public static int VerifyDataBegin(byte[] sign) { throw _Absent(); }
		public static int VerifyDataContinue(byte[] data) { throw _Absent(); }
		public static int VerifyDataEnd(out EU_SIGN_INFO info) { throw _Absent(); }
		public static int VerifyFile(string fileNameWithSign, string fileName, out EU_SIGN_INFO info) { throw _Absent(); }
		public static void ShowSignInfo(EU_SIGN_INFO info) { throw _Absent(); }
		public static int GetSignerInfo(int signIndex, byte[] sign, out EU_CERT_INFO_EX info, ref byte[] certificate) { throw _Absent(); }
	}
}
