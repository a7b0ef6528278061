/*
 * Receives each ASN.1 response object for delivery to the client; the searches in this code call
 * it once per result entry.
 */
using System;

using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	public interface IResponseTransmitter
	{
		void TransmitResponse(Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1.Object response);
	}
}
