using System;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// Signs the data given to <see cref="IHashUpdatable.UpdateHash"/>.
	/// </summary>
	public interface IDigitalSignatureProducerContext : IHashUpdatable, IManagerHolder, IDisposable
	{
		/// <summary>
		/// Returns the signature (the cryptographic message stored on the signature record).
		/// </summary>
		byte[] ProduceSign();
	}
}
