namespace Dravodor.JalmeZo.Cryptography.Providers
{
	/// <summary>
	/// What a cryptographic provider does with the signatures it makes, as stored on the provider's object.
	/// </summary>
	public interface IProviderAbility
	{
		/// <summary>
		/// True when a file's signature is kept in a separate (detached) signature file.
		/// </summary>
		bool StoreFileSignatureInSeparateFile { get; }
	}
}
