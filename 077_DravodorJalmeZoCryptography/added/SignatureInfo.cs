namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// One signature made by <see cref="DigitalSignatureContext.SignObject"/> before it is written.
	/// </summary>
	internal class SignatureInfo
	{
		public DS.OID ObjectSignatureContainerOID;
		public DS.OID ObjectOIDToSign;
		public DS.OID SignTypeID;
		public byte[] Signature;
		/// <summary>The separate signature file's name, empty when there is none.</summary>
		public string FileName;
		public string[] AttributeNames;
		public string SignatureObjectDisplayName;
		public string[] DisplayAttributeNames;
	}
}
