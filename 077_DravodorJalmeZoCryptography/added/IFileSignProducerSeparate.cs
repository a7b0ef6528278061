namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A producer that signs an attachment's file into a signature file of its own.
	/// </summary>
	public interface IFileSignProducerSeparate
	{
		/// <param name="signatureFileName">The signature file's name (it may carry a path).</param>
		/// <returns>The signature.</returns>
		byte[] SignFileSeparate(DS.OID fileID, out string signatureFileName);
	}
}
