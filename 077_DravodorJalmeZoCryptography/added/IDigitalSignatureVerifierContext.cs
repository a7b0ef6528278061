using System;
using System.IO;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// Checks a signature against the data given to <see cref="IHashUpdatable.UpdateHash"/>.
	/// </summary>
	public interface IDigitalSignatureVerifierContext : IHashUpdatable, IManagerHolder, IDisposable
	{
		void SetSignature(byte[] signature);

		VerificationInfo VerifySignature();

		/// <param name="textWriter">Takes the provider's account of the check.</param>
		VerificationInfo VerifySignature(TextWriter textWriter);

		/// <param name="parentWindow">The window (IWin32Window) that owns the provider's dialog.</param>
		VerificationInfo ShowVerificationInformation(object parentWindow);
	}
}
