using System;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// Creates the contexts that sign and verify for one provider.
	/// </summary>
	public interface IProviderContext : IDisposable
	{
		IDigitalSignatureProducerContext CreateDigitalSignatureProducerContext();

		/// <param name="signature">The signature to verify, or null when it is set later.</param>
		IDigitalSignatureVerifierContext CreateDigitalSignatureVerifierContext(byte[] signature);
	}
}
