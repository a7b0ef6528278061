namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// One signer of a multi-key signing: the user and the private key file (with its password) used for that user.
	/// </summary>
	public class SignerInfo
	{
		public SignerInfo(DS.OID userOID, string privateKeyFilePath, string privateKeyPassword)
		{
			UserOID = userOID;
			PrivateKeyFilePath = privateKeyFilePath;
			PrivateKeyPassword = privateKeyPassword;
		}

		public DS.OID UserOID { get; private set; }

		public string PrivateKeyFilePath { get; private set; }

		public string PrivateKeyPassword { get; private set; }
	}
}
