/*
 * Operations an LDAP server dispatches for each protocol request, each receiving the request's
 * controls. Most operations return a single response object. Search instead pushes its results
 * through the given IResponseTransmitter because it can yield many entries. Unbind and Abandon
 * return nothing, as LDAP defines no response for them.
 */
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	public interface ILogic
	{
		BindResponse Bind(BindRequest bindRequest, Controls controls);

		void Unbind(UnbindRequest unbindRequest, Controls controls);

		void Search(
			SearchRequest searchRequest,
			IResponseTransmitter responseTransmitter,
			Controls controls);

		ModifyResponse Modify(ModifyRequest modifyRequest, Controls controls);

		AddResponse Add(AddRequest addRequest, Controls controls);

		DelResponse Del(DelRequest delRequest, Controls controls);

		ModifyDNResponse ModifyDN(ModifyDNRequest modifyDNRequest, Controls controls);

		CompareResponse Compare(CompareRequest compareRequest, Controls controls);

		ExtendedResponse Extended(ExtendedRequest extendedRequest, Controls controls);

		void Abandon(AbandonRequest abandonRequest, Controls controls);
	}
}
