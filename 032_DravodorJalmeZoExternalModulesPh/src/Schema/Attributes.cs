/*
 * Holds the OIDs of the physical-person attributes as static read-only fields, each produced by
 * OID.FromString from a fixed string when the class is first accessed. Nothing here changes after
 * initialization, so callers just read the fields by name, need no instance and have no call order
 * to keep.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	/// <summary>
	/// Shares its simple name with the nested Attributes classes of CategoryPhysicalPerson,
	/// Document, Folder and Status; inside those classes the unqualified name Attributes binds to
	/// the nested class, so reaching this one from there needs a qualified name.
	/// </summary>
	public static class Attributes
	{
		/// <summary>
		/// Static field initializers run in textual order during type initialization; if any
		/// FromString call here throws, the whole class fails with a TypeInitializationException on
		/// every later access, not only that one field.
		/// </summary>
		public static readonly DS.OID StreetOID = OID.FromString("0000000445CE8FEAC74344A0AF7B037ECD8B62DB");
		public static readonly DS.OID BirhtDateOID = OID.FromString("00000004569A82AFC05D42AB847CFBBDCE4B894E");
		public static readonly DS.OID DraftDateOID = OID.FromString("00000004B33CE8343D444B5DA3905D5E252A1782");
		public static readonly DS.OID DeathDateOID = OID.FromString("000000048D24BA83F5254E15933DC970C885F4CC");
		public static readonly DS.OID BirthCountryOID = OID.FromString("00000004A160328D920D4D1396E1288DB80B5726");
		public static readonly DS.OID SiteOID = OID.FromString("00000004D1D9E4693CC640A3BCBFD5A99C326C47");
		public static readonly DS.OID IdentifierNumberOID = OID.FromString("00000004C1D53021C5F44724A3E0DDA778D61AFA");
		/// <summary>
		/// FirstNameOID and OldFirstNameOID, like the MiddleName and LastName pairs below, are
		/// distinct attributes with distinct OIDs, so a current name and a former name are kept
		/// apart.
		/// </summary>
		public static readonly DS.OID FirstNameOID = OID.FromString("00000004F6F20E6D5C2C454CA56A91502333D18A");
		public static readonly DS.OID OldFirstNameOID = OID.FromString("000000041263DEF3BBDE40458FB25A61C904CC93");
		public static readonly DS.OID FromAnotherCityOID = OID.FromString("00000004D2D7C9819CCF4BB292B00802162B2E87");
		public static readonly DS.OID InvalidNoteOID = OID.FromString("00000004CC99D7438D2C4D42A0CB5A0CFFA1EED7");
		public static readonly DS.OID HistoryOfChangeOID = OID.FromString("000000046D22D72A19914F58A4EA23DA95198740");
		public static readonly DS.OID CategoryPhysicalPersonOID = OID.FromString("000000044E6914A8D363498B8BCEA83179E41868");
		public static readonly DS.OID BuildingOID = OID.FromString("00000004FAD5610982754FD8AFDCA23742DF88BD");
		/// <summary>
		/// The Birth* fields (country, region, district, settlement) sit beside the address fields
		/// RegionOID, DistrictOID and SettlementOID but have their own OIDs, so a place of birth
		/// and an address are separate attributes.
		/// </summary>
		public static readonly DS.OID BirthSettlementOID = OID.FromString("00000004A26CF7E7D7D64898867295B611033CE4");
		public static readonly DS.OID SettlementOID = OID.FromString("00000004E3706EFB87394C8F995BB02EE8DB39D4");
		public static readonly DS.OID HouseOID = OID.FromString("000000046F9F546D761A4E4B8C1FE129E1876210");
		public static readonly DS.OID FlatOID = OID.FromString("00000004EB2A92CC6F5040338E03CA8F4B417447");
		public static readonly DS.OID PassportNumberOID = OID.FromString("00000004BE1DCB7928E041348853EE0C3A462518");
		public static readonly DS.OID RegionOID = OID.FromString("000000045AECF672C35C4121AAA593CBB289B911");
		public static readonly DS.OID BirthRegionOID = OID.FromString("00000004CE41193AC0E04AE78098F74B436A3BB3");
		public static readonly DS.OID DisplayNameOID = OID.FromString("00000004BF160C42ECEC4CD48C321D90E4C469B8");
		public static readonly DS.OID MiddleNameOID = OID.FromString("000000049626F6DAF1904A218E82C55C274CDC3E");
		public static readonly DS.OID OldMiddleNameOID = OID.FromString("00000004F2DD859CDD5549A79A54407327340400");
		public static readonly DS.OID PostIndexOID = OID.FromString("00000004944BE878362D4FDF9C639E2A53422458");
		public static readonly DS.OID NoteOID = OID.FromString("00000004F86150AC240F4310A8439E3EECD63D19");
		public static readonly DS.OID LastNameOID = OID.FromString("00000004C2458111D3E948CBA6F541E9EC05F214");
		public static readonly DS.OID OldLastNameOID = OID.FromString("000000044477F0CE2FE047148B3477DA8BD7BD62");
		public static readonly DS.OID DistrictOID = OID.FromString("000000045B00C5B6132D4FC28954EFFA93611B2F");
		public static readonly DS.OID BirthDistrictOID = OID.FromString("000000044D44ABCD47E0446BBFAF562B5868DA04");
		public static readonly DS.OID StatusOID = OID.FromString("000000041713062F5F1C494EA9D8616D02E71796");
		public static readonly DS.OID GenderOID = OID.FromString("0000000472DE4B6A697743B89786AA84FAD3C6D7");
		public static readonly DS.OID PhoneOID = OID.FromString("00000004E93E7322E031403C98198A06E7A630AC");
		/// <summary>
		/// Declaration order only sets the order in which the initializers run, so a new attribute
		/// OID can be appended here without touching the others.
		/// </summary>
		public static readonly DS.OID TerritorialSubdivisionsOID = OID.FromString("000000045AED34BE1B95454C994A30C56E04251B");
	}
}
