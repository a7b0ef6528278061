using System;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// Reads who signed from a signature's certificate.
	/// </summary>
	public interface ISignerCertificateInfo
	{
		void GetSignerCertificateInfoFromSignature(byte[] signature, out string signerName, out string signerSerialNumber, out string certificateValidDate);

		void GetSignerCertificateInfoFromSignature(byte[] signature, out string signerName, out string signerSerialNumber, out DateTime certificateValidFrom, out DateTime certificateValidTo);
	}
}
