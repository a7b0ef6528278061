namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema
{
	/// <summary>
	/// Attribute objects of the filter category that hold the searched objects (see
	/// PropertyTags.FilterSourcesToProcessChildren and FilterSourcesToNotProcessChildren). No
	/// part held them; the OIDs are this build's own.
	/// </summary>
	public static class Attributes
	{
		public static readonly DS.OID SourceObjectsWithChildrenProcessingOID = Converters.OID.FromString("000000046E35060A82964709BF4349D50A4F361E");
		public static readonly DS.OID SourceObjectsWithoutChildrenProcessingOID = Converters.OID.FromString("000000045034BA0BE1E04CE0A6AA7A752892DD63");
	}
}
