using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema
{
	/// <summary>
	/// Define property tags used by extensibility module manager.
	/// </summary>
	public static class PropertyTags
	{
		/// <summary>
		/// The tag identifying the property value stroing the
		/// remote module access URI.
		/// </summary>
		[System.Obsolete] public static readonly DS.TPropertyTag URL;
		/// <summary>
		/// Alias for <see cref="URL"/>.
		/// </summary>
		public static readonly DS.TPropertyTag SiteURL;
	// Alias for URL
        public static readonly DS.TPropertyTag ConnectionString;
		
		/// <summary>
		/// The tag identifying the property value storing
		/// an external module's required indicator.
		/// </summary>
		public static readonly DS.TPropertyTag Required;

		/// <summary>
		/// The tag identifying the property value storing
		/// the module's startup type and respectively
		/// the module's host application's service start type.
		/// </summary>
		public static readonly DS.TPropertyTag StartupType;
		/// <summary>
		/// The tag identifying the property value storing
		/// the module's state.
		/// </summary>
		public static readonly DS.TPropertyTag Status;
		/// <summary>
		/// The tag identifying the property value storing
		/// the time interval to keep a remote module
		/// data connection alive.
		/// </summary>
		public static readonly DS.TPropertyTag KeepConnectionAlivePeriod;
		/// <summary>
		/// The tag identifying the property storing the reference
		/// to a module's configuration object.
		/// </summary>
		public static readonly DS.TPropertyTag ExternalModulesContainer;
		/// <summary>
		/// The tag identifying the property storing the reference
		/// to a module's nominal user account object.
		/// </summary>
		public static readonly DS.TPropertyTag UserAccount;
		
		/// <summary>
		/// The tag identifying the property value storing
		/// an external module's autoconfig's version.
		/// </summary>
		public static readonly DS.TPropertyTag AutoconfigVersion;
		
		/// <summary>
		/// The tag identifying the property value storing
		/// an external module's database's version.
		/// </summary>
		public static readonly DS.TPropertyTag SchemaVersion;
		/// <summary>
		/// The static constructor fills in every tag before first use; URL is never assigned and
		/// keeps its default value.
		/// </summary>
		static PropertyTags()
		{
			// TPropertyTag is a struct here, so Id and Type can be assigned field by field on the
			// static field.
			ExternalModulesContainer.Id = 0x3647; // 13895
			ExternalModulesContainer.Type = 0x1f00; // Binary object
			ConnectionString.Id = 0x5008; // 20488 // In analogy to database connection or uri
			ConnectionString.Type = 0x1e; // StringA object
			Required.Id = 0x50A9; // 20649
			Required.Type = 0x0b; // Bool object
			// The first constructor argument is the type and the second is the id, the opposite
			// order to the Id and Type assignments above.
			StartupType = new DS.TPropertyTag(0x03, 0x50AD); // 20653
			Status = new DS.TPropertyTag(0x03, 0x50AE); // 20654
			KeepConnectionAlivePeriod.Id = 0x50AB; // 20651
			KeepConnectionAlivePeriod.Type = 0x03; // Long object
			UserAccount.Id = 0x50AC; // 20652
			UserAccount.Type = 0x0f00; // OID object aka Binary with fixed length 16
			// These strings hold the id in the upper 16 bits and the type in the lower 16 bits.
			SiteURL = PropertyTag.FromString("0xE300001E");
			AutoconfigVersion = PropertyTag.FromString("0xA2D2001E");
			// 0x100003 has id 0x0010 and type 0x0003.
			SchemaVersion = PropertyTag.FromUInt32(0x100003);
		}
	}

	/// <summary>
	/// Defines tags of categories used in extensibility module
	/// management.
	/// </summary>
	public static class Categories
	{
		/// <summary>
		/// The <see cref="DS.OID">OID</see> used to create
		/// extensibility module objects.
		/// </summary>
		public static readonly DS.OID CategoryExternalModuleOID = OID.FromFormattedString("00000004 DD4505F3 0C63 49CD 9487 B19C77DC6075");
		/// <summary>
		/// Not used.
		/// </summary>
		public static readonly DS.OID CategoryExternalModulesDictionaryOID = OID.FromFormattedString("00000004 78BEBCD0 9AFA 4776 8963 595E324DCC60");
	}

	/// <summary>
	/// Defines tags of well known objects used in extensibility module
	/// management.
	/// </summary>
	public static class Objects
	{
		/// <summary>
		/// The object containing all registered extensibility
		/// modules.
		/// </summary>
		public static readonly DS.OID ExternalModulesDictionary = OID.FromFormattedString("00000000 92D11C4B 8FE6 414B A15B 3CFC92FB8AE6");
	}
}
