namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A provider that signs with a private key file chosen by the caller.
	/// </summary>
	public interface IProvider3 : IProvider2
	{
		string PrivateKeyFilePath { get; set; }

		string PrivateKeyFilePassword { get; set; }
	}
}
