using System;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
	/// <summary>
	/// The interface of the license manager.
	/// </summary>
	public interface IManager
	{
        /// <summary>
        /// The signed XML form lets the license ID be checked against tampering.
        /// </summary>
        string ServerLicenseID { get; }
        string ServerLicenseIDSignedXml{get;}

        /// <summary>
        /// Возвращает значение, лицензии, указанной в ключе
        /// </summary>
        /// <param name="key">Ключ лицензии</param>
        /// <returns>Значение лицензии</returns>
        string GetLicenseUserValue(string key);

        /// <summary>
        /// Возвращает список значений лицензии для указанных ключей
        /// </summary>
        /// <param name="keys">Ключи лицензии</param>
        /// <returns>Значения лицензии</returns>
        string[] GetLicenseUserValues(params string[] keys);

        /// <summary>
        /// Checks for license restrictions on objects quantity based on object classes.
        /// If no enough licensed objects exist in app server, exception will be thrown.
        /// </summary>
        void EnsureObjectCreationAllowed();
	}

    /// <summary>
    /// Repsesent's collection of predefined keys of license user values
    /// </summary>
    public static class Keys
    {
        /// <summary>
        /// Represents key for number of licensed digital signature users
        /// </summary>
        public const string DigitalSignatureUsersCount = "DigitalSignatureUsersCount";
    }

	/// <summary>
	/// Module's license check interface.
	/// </summary>
	public interface IModuleLicensing:IDisposable
	{
		/// <summary>
		/// Checks the validity of the license.
		/// </summary>
		/// <returns></returns>
		bool ValidateLicense();
	}
}
