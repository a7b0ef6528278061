namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// Gives the server's digital signature manager that a signing or verifying context works with.
	/// </summary>
	public interface IManagerHolder
	{
		Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager Manager { get; }
	}
}
