using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
	/// <summary>
	/// Delivery description entries. Doublet is the value used for duplicate requests.
	/// </summary>
	public class DeliveryDescription
	{
		/// <summary>
		/// 
		/// Name: Primary
		/// </summary>
		public static readonly DS.OID Primary = OID.FromString("0000000037A5E6FF78F54245B6472719F918CBE6");

		/// <summary>
		/// 
		/// Name: Re
		/// </summary>
		public static readonly DS.OID Re = OID.FromString("00000000D6BDD2C10ACA47348D7EE8EC125A4194");

		/// <summary>
		/// 
		/// Name: Doublet
		/// </summary>
		public static readonly DS.OID Doublet = OID.FromString("0000000003AAA9F8311B441496DB55317C34F91D");

		/// <summary>
		/// 
		/// Name: Repeated
		/// </summary>
		public static readonly DS.OID Repeated = OID.FromString("000000002A62699C11724CA1BC5F9960FD564554");

		/// <summary>
		/// 
		/// Name: Bulk
		/// </summary>
		public static readonly DS.OID Bulk = OID.FromString("000000005C391A49DAB54659B6AAC53B3A7E4B51");

		/// <summary>
		/// 
		/// Name: .Citizen Requests.Dictionary.Delivery descriptions
		/// </summary>
		public static readonly DS.OID Dictionary = OID.FromString("00000000E42ECE2A72084714A742D8209DB1E943");
	}
}
