namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A verifier for attachments signed as one package (file and signature together), which the
	/// provider checks from the signature record alone.
	/// </summary>
	public interface IFileSignVerifier
	{
		bool VerifyFileRecord(DS.OID fileSignatureRecordID);

		bool ShowVerificationInformationFileRecord(DS.OID fileSignatureRecordID);

		void ExtractSignatures(string destinationFolder, params DS.OID[] fileSignatureRecordIDs);
	}
}
