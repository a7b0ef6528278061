namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A verifier that can describe the signer's certificate.
	/// </summary>
	public interface IDigitalSignatureVerifierContext2 : IDigitalSignatureVerifierContext
	{
		string GetCertificateInformation();
	}
}
