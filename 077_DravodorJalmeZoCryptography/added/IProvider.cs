using System;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A cryptographic provider, created by <see cref="Manager"/> from the assembly and class named
	/// on the server.
	/// </summary>
	public interface IProvider : IDisposable
	{
		void Initialize();

		void TestSign(byte[] testData);

		void ShowConfigurationUI();

		IProviderContext CreateProviderContext();

		void SetProviderSite(IProviderSite site);

		bool CanShowVerificationInformation { get; }

		/// <summary>
		/// An attachment is signed by the provider as one package holding the file and its signature.
		/// </summary>
		bool SignFileAsSinglePackage { get; }

		/// <summary>
		/// An attachment's signature is kept in a file of its own.
		/// </summary>
		bool StoreFileSignatureInSeparateFile { get; }
	}
}
