using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// What the manager hands a provider it has created: the provider's own id and the session.
	/// </summary>
	public interface IProviderSite
	{
		DS.OID ProviderOID { get; }

		SessionHolder Session { get; }
	}
}
