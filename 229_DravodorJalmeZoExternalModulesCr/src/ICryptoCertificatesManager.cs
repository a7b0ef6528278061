namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
	using System;


	/// <summary>
	/// Represents crypto certificate manager interface.
	/// </summary>
	public interface ICryptoCertificatesManager : IDisposable
	{
		/// <summary>
		/// Finds certificates.
		/// </summary>
		/// <param name="addresses">The addresses.</param>
		/// <param name="sertificates">The sertificates.</param>
		void FindCertificates(string[] addresses, out byte[][][] sertificates);

		/// <summary>
		/// Registers the certificate.
		/// </summary>
		/// <param name="sertificate">The sertificate.</param>
		/// <param name="overwriteExisting">if set to <c>true</c> [overwrite existing].</param>
		/// <returns>True if certificate added; otherwise false.</returns>
		bool RegisterCertificate(byte[] sertificate, bool overwriteExisting);
	}
}
