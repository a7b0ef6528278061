namespace Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema
{
	using Converters;

	/// <summary>
	/// Parsed from hex strings when the class is initialized. A malformed string would fail on
	/// first use of the class.
	/// </summary>
	public static class Attributes
	{
		/// <summary>Номер версии объекта [MAPI_G_MAIL, A069844E-5CC2-490B-A0EA-91FB09059CBE:6, i2 / i4]</summary>
		public static readonly DS.OID VersionOID = OID.FromString("000000047BFD7A1B75F948EC882632752D15517E");
	}
	/// <summary>
	/// Identifier of the category of objects that carry a version number.
	/// </summary>
	public static class Categories
	{
		/// <summary>Категория объектов, имеющих номер версии (основное назначение данного свойства - хранение объекта отсутствующей версии на клиенте) [MAPI_G_NMVERS, 4A3BCFBE-6BB2-4B2C-8598-9C6AEA5ACBA8:31, String]</summary>
		public static readonly DS.OID CategoryObjectWithVersionOID = OID.FromString("00000004B7C4127EC9B8491A89E83C21FD123CB2");
	}
	/// <summary>
	/// Default version tag. VersionUpdater accepts a version stored as either PT_I4 or PT_I2.
	/// </summary>
	public static class PropertyTags
	{
		/// <summary>Номер версии объекта [MAPI_G_MAIL, A069844E-5CC2-490B-A0EA-91FB09059CBE:6, i2 / i4]</summary>
		public static readonly DS.TPropertyTag Version = PropertyTag.FromString("0x00100003");
	}
}
