namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A producer that signs an attachment as one package and writes the signature record itself.
	/// </summary>
	public interface IFileSignProducer
	{
		/// <returns>The signature record.</returns>
		DS.OID SignFile(DS.OID fileID);
	}
}
