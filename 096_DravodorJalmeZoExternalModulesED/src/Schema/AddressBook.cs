/*
 * Keeps the single OID for the address book's groups of delivery, set from its literal before
 * AddressBook is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	public class AddressBook
	{
		public static readonly DS.OID GroupsOfDeliveryOID = OID.FromString( "0000000199785523565B4B11988024B491C46C36" );
	}
}
