/*
 * Names the category of the delivery descriptions dictionary by its unique name and its object
 * identifier.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
	public class DeliveryDescriptionDictionary
	{
		public class Category
		{
			public const string Name = "JalmeZo.EDMS.Citizens requests.Dictionary.Delivery descriptions";
			/// <summary>
			/// Parsed once, when Category is first used.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E897339D5A954ED6A915568F550F4FDB");
		}
	}
}
