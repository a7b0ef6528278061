namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A provider that tells which signature details it can show.
	/// </summary>
	public interface IProvider2 : IProvider
	{
		bool CanDisplayCertificateInformation { get; }

		bool CanDisplaySignTimeStamp { get; }
	}
}
