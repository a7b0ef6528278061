using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests
{
	/// <summary>
	/// A subset of codifier topics under other names. Each OID equals one in CodifierContent; for
	/// example, EconomicOID equals EconomicPricingInvestment.
	/// </summary>
	public class Codifier
	{
		/// <summary>
		/// 
		/// Name: Economic pricing investment
		/// </summary>
		public static readonly DS.OID EconomicOID = OID.FromString("00000004377209B6E799449CB94AEA02C0BD6D1B");

		/// <summary>
		/// 
		/// Name: Financial, tax and customs policy
		/// </summary>
		public static readonly DS.OID FinanceOID = OID.FromString("00000004CC62C74CB2004185B36D7AD8ECF9D6E9");

		/// <summary>
		/// 
		/// Name: Family, children, youth
		/// </summary>
		public static readonly DS.OID ChildrenOID = OID.FromString("0000000483B5F28F4CAA4AA08F7321CB7A32DC02");

		/// <summary>
		/// 
		/// Name: Information policy, media
		/// </summary>
		public static readonly DS.OID InformationPoliticsOID = OID.FromString("0000000497AAC14BB3FA42C3821F4E2BBD3A1EBA");

		/// <summary>
		/// 
		/// Name: Activities of the central bodies of executive power
		/// </summary>
		public static readonly DS.OID ActivitiesOfCentralBodiesOfExecutivePowerOID = OID.FromString("00000004E448FE9E4A7249A8B865E1ECBB676C6F");

		/// <summary>
		/// 
		/// Name: Activities of local authorities
		/// </summary>
		public static readonly DS.OID ActivitiesOfLocalAuthoritiesOID = OID.FromString("00000004244920F14F6F4F18AB14E8C6FA8C19CD");

		/// <summary>
		/// 
		/// Name: Defense, sovereignty, interstate and international relations
		/// </summary>
		public static readonly DS.OID DefenseSovereigntyInterstateAndInternationalRelationsOID = OID.FromString("000000049766F1627FCF47578B0BB3C537346FE4");

		/// <summary>
		/// 
		/// Name: State building, administrative-territorial system
		/// </summary>
		public static readonly DS.OID NationBuildingTheAdministrativeTerritorialOID = OID.FromString("000000042EF215EE8EBA4C72A93743D77E75D252");

		/// <summary>
		/// Codifier dictionary object. It is nested here, unlike the Dictionary fields of the
		/// sibling classes.
		/// </summary>
		public class Dictionary
		{
			/// <summary>
			/// 
			/// Name: JalmeZo.EDMS.Citizen requests.Dictionary.Codifier
			/// </summary>
			public static readonly DS.OID CodifiersDictionary = OID.FromString("00000000CE51975878614A849F2415B9E415A6FC");
		}
	}
}
