using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
	/// <summary>
	/// Delivery aspect entries with their dictionary object and category. Dictionary and
	/// CategoryOID are static but not readonly.
	/// </summary>
	public class DeliveryAspect
	{
		/// <summary>
		/// 
		/// Name: Telegram
		/// </summary>
		public static readonly DS.OID Telegram = OID.FromString("00000000579CD3D2FDA94D839501C174AA83F660");

		/// <summary>
		/// 
		/// Name: Letter
		/// </summary>
		public static readonly DS.OID Letter = OID.FromString("00000000D08DDDECD617458CAF2C48DA21BE7DE7");

		/// <summary>
		/// 
		/// Name: Oral
		/// </summary>
		public static readonly DS.OID Oral = OID.FromString("0000000002D880F60C0C454E9C62A6E7A46F260F");

		/// <summary>
		/// 
		/// Name: Delivery aspects
		/// </summary>
		public static DS.OID Dictionary = OID.FromString("0000000052C9F71F0DBB4B89A0305BB15C0896B4");

		/// <summary>
		/// 
		/// Delivery aspects
		/// </summary>
		public static DS.OID CategoryOID = OID.FromString("0000000447B87781B94C458DA37E00EB4E1B0E8E");
	}
}
