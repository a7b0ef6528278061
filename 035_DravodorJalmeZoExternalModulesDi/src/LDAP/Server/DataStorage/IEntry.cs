/*
 * Nodes of the server's data tree implement IEntry.Search, which gets the DN, the scope and the
 * remaining linked entries so that deeper parts of a search can be delegated; DNMatch tells how a
 * DN relates to an entry.
 */
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage
{
	internal enum DNMatch
	{
		None,
		Strict,
		SameLevel,
		Inner
	}

	internal interface IEntry
	{
		#region Methods

		void Search(
			SearchRequest searchRequest,
			IResponseTransmitter responseTransmitter,
			string searchDN,
			int scope,
			IEntry[] linkedDSEs,
			object customParameter);

		#endregion
	}
}
