/*
 * Drives searches along a chain of IEntry nodes. Search starts at one entry with the request's own
 * DN and scope. LinkedSearch hands the search to the first linked entry and passes the rest of the
 * chain, so each entry can delegate one step further. The chain ends when the remaining list is
 * null or empty.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage
{
	internal static class Searcher
	{
		public static void Search(
			IEntry ldapDSE,
			SearchRequest searchRequest,
			IResponseTransmitter responseTransmitter,
			IEntry[] linkedDSEs,
			object customParameter)
		{
			ldapDSE.Search(
				searchRequest,
				responseTransmitter,
				(string)searchRequest.DN,
				(int)searchRequest.ScopeValue,
				linkedDSEs,
				customParameter);
		}

		/// <summary>
		/// Returns a copy of the array without its first element, or null when nothing remains.
		/// Null or empty input throws, which is why LinkedSearch checks the array first.
		/// </summary>
		static T[] _RemoveFirstElement<T>(
			T[] array)
		{
			var list = new List<T>(array);
			list.RemoveAt(0);
			return list.Count > 0 ? list.ToArray() : null;
		}

		public static void LinkedSearch(
			SearchRequest searchRequest,
			IResponseTransmitter responseTransmitter,
			string searchDN,
			int scope,
			IEntry[] linkedDSEs,
			object customParameter)
		{
			if (linkedDSEs != null && linkedDSEs.Length > 0)
				linkedDSEs[0].Search(searchRequest, responseTransmitter, searchDN, scope, _RemoveFirstElement(linkedDSEs), customParameter);
		}
	}
}
