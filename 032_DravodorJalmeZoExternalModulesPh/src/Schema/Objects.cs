using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	/// <summary>
	/// Предопределенные объекты.
	/// </summary>
	public static class Objects
	{
		#region Словари.

		/// <summary>
		/// OID словаря "Страна".
		/// </summary>
		public static readonly DS.OID CountryDictionaryOID = OID.FromString("000000008349F4A538DD45909EF769C148822E1E");

		/// <summary>
		/// OID словаря "Имя физического лица".
		/// </summary>
		public static readonly DS.OID FirstNameDictionaryOID = OID.FromString("00000000C612E1B6E10E4E439BFC828FAD961B33");

		/// <summary>
		/// OID словаря "Примечание".
		/// </summary>
		public static readonly DS.OID InvalidnoteDictionaryOID = OID.FromString("000000006087EE665D544218AF89F937A2E1515E");

		/// <summary>
		/// OID словаря "Категория физического лица".
		/// </summary>
		public static readonly DS.OID CategoryPhysicalPersonDictionaryOID = OID.FromString("000000001897C5337C414665BE6C14E84704E781");

		/// <summary>
		/// OID словаря "Населенный пункт".
		/// </summary>
		public static readonly DS.OID SettlementDictionaryOID = OID.FromString("000000009BD3C10D633144F5B7B75A42F59812A0");

		/// <summary>
		/// OID словаря "Область".
		/// </summary>
		public static readonly DS.OID RegionDictionaryOID = OID.FromString("00000000613F3DDB39D2402FB433F8D61230EF20");

		/// <summary>
		/// OID словаря "Отчество".
		/// </summary>
		public static readonly DS.OID MiddleNameDictionaryOID = OID.FromString("000000005E19E26824374568921687FAB94965B6");

		/// <summary>
		/// OID словаря "Район".
		/// </summary>
		public static readonly DS.OID DistrictDictionaryOID = OID.FromString("00000000AB6C0A764BB1402083CB9D13E07C2AD1");

		/// <summary>
		/// OID словаря "Статус Физического лица".
		/// </summary>
		public static readonly DS.OID StatusPhysicalPersonDictionaryOID = OID.FromString("0000000082A664984DA24A33B58DA5CEC0DBDBAA");

		/// <summary>
		/// OID словаря "Улица".
		/// </summary>
		public static readonly DS.OID StreetDictionaryOID = OID.FromString("0000000025205B1311544BFEA8D311A335AD0835");

		/// <summary>
		/// OID словаря "Фамилия".
		/// </summary>
		public static readonly DS.OID LastNameDictionaryOID = OID.FromString("000000007CBDF1DCA10F4B2F8FCD1F1B575B8AF1");
		/// <summary>
		/// OID словаря "Физического лица".
		/// </summary>
		public static readonly DS.OID PhysicalPersonDictionaryOID = OID.FromString("00000000AB76299F137B4A15AC5AB55BA972F1E9");
		/// <summary>
		/// OID словаря "Физические лица выгружаемых в системы ОВ".
		/// </summary>
		public static readonly DS.OID PhysicalPersonDictionaryOutOID = OID.FromString("000000005FDC6C7F50BD4FFBA4DE4677796C1DEC");
		/// <summary>
		/// OID словаря "Причины изменения атрибутов физического лица".
		/// </summary>
		public static readonly DS.OID ChangeReasonDictionaryOID = OID.FromString("00000000EF6A0076E58C4F0BA3526A72F3C23AAA");
		/// <summary>
		/// OID словаря "Причины ручного создания или изменения физического лица".
		/// </summary>
		public static readonly DS.OID ReasonExceptionDictionaryOID = OID.FromString("0000000036053BA7DE3444F8B2BDFC65946F1BE5");
		/// <summary>
		/// OID словаря "Источники информации".
		/// </summary>
		public static readonly DS.OID SourceInformationDictionaryOID = OID.FromString("00000000649728FC28F649F79CD4BC3D0CECBE55");
		/// <summary>
		/// Dictionary of territorial subdivisions, matching the TerritorialSubdivisions attribute
		/// and tag.
		/// </summary>
		public static readonly DS.OID TerritorialSubdivisionsDictionaryOID = OID.FromString("000000002287F7B436DE44FF99C4845F670CFF36");
		/// <summary>
		/// Dictionary for persons from another city, matching the FromAnotherCity attribute and
		/// tag.
		/// </summary>
		public static readonly DS.OID PhysicalPersonDictionaryFromAnotherCityOID = OID.FromString("00000000A8891C6D2B4846CBB589C49F5C7ED9C7");
		#endregion

		#region Категории.

		/// <summary>
		/// OID категории "Страна".
		/// </summary>
		public static readonly DS.OID CountryCategoryOID = OID.FromString("00000004EE50169CE51246BBB00E29F20AF2D46B");

		/// <summary>
		/// OID категории "Имя физического лица".
		/// </summary>
		public static readonly DS.OID FirstNameCategoryOID = OID.FromString("000000046B3A4367E56A486D9C4F81EE8A084193");

		/// <summary>
		/// OID категории "Примечание".
		/// </summary>
		public static readonly DS.OID InvalidnoteCategoryOID = OID.FromString("0000000443F93C0BBA38437183632AE91421E5B8");

		/// <summary>
		/// OID категории "Категория физического лица".
		/// </summary>
		public static readonly DS.OID CategoryPhysicalPersonCategoryOID = OID.FromString("00000004523F89B0785F4084AEF995484A06963D");

		/// <summary>
		/// OID категории "Населенный пункт".
		/// </summary>
		public static readonly DS.OID SettlementCategoryOID = OID.FromString("0000000481ADD78C730A4C7597A10C42D158F5A0");

		/// <summary>
		/// OID категории "Область".
		/// </summary>
		public static readonly DS.OID RegionCategoryOID = OID.FromString("0000000466300153F1044C8B9C26EEB4248FEF7B");

		/// <summary>
		/// OID категории "Отчество".
		/// </summary>
		public static readonly DS.OID MiddleNameCategoryOID = OID.FromString("00000004ADF576A5402645568A9DAC7D161DE1DF");

		/// <summary>
		/// OID категории "Район".
		/// </summary>
		public static readonly DS.OID DistrictCategoryOID = OID.FromString("00000004FC7E55BAD2834806BE092ACD3FD63821");

		/// <summary>
		/// OID категории "Статус Физического лица".
		/// </summary>
		public static readonly DS.OID StatusPhysicalPersonCategoryOID = OID.FromString("0000000457EC56C890F342349024E61A39A4F123");

		/// <summary>
		/// OID категории "Улица".
		/// </summary>
		public static readonly DS.OID StreetCategoryOID = OID.FromString("00000004537A2AC7DE244ACFB8ADCDE6FB286B18");

		/// <summary>
		/// OID категории "Фамилия".
		/// </summary>
		public static readonly DS.OID LastNameCategoryOID = OID.FromString("00000004E7981C75DD1A43759697327FD7A9FB9F");
		/// <summary>
		/// OID категории "Причины изменения атрибутов физического лица".
		/// </summary>
		public static readonly DS.OID ChangeReasonCategoryOID = OID.FromString("00000004B568484E04EF46AFB3FF2E1251A27484");
		/// <summary>
		/// OID категории "Причины ручного создания или изменения физического лица".
		/// </summary>
		public static readonly DS.OID ReasonExceptionCategoryOID = OID.FromString("0000000479E8C962C23B4DF4A04AC1265B64323B");
		/// <summary>
		/// OID категории "Источники информации".
		/// </summary>
		public static readonly DS.OID SourceInformationCategoryOID = OID.FromString("000000042078162B2F174F59B90F6EBBB2FEDC4E");
		#endregion

		#region Прочие категории.
		/// <summary>
		/// OID категории "Физическое лицо".
		/// </summary>
		public static readonly DS.OID PhysicalPersonCategoryOID = OID.FromString("00000004EB9DAA7E4F094EE298EB88EACB3B9A49");
		
		/// <summary>
		/// OID категории "Версия физического лица".
		/// </summary>
		public static readonly DS.OID PhysicalPersonHistoryCategoryOID = OID.FromString("00000004322EB0D32B4C44B08A4ECC4864648E68");
		#endregion

		#region Объекты системы.
		
		/// <summary>
		/// OID пакета "Физическое лицо".
		/// </summary>
		public static readonly DS.OID PhysicalPersonSubsystemFolderOID = OID.FromString("00000000FD8AE60B643F4707897BDC4951E628FC");

		/// <summary>
		/// OID категории "Физические лица".
		/// </summary>
		public static readonly DS.OID PhysicalPersonSubsystemCategoryOID = OID.FromString("00000004BDA9F5A1195E48118255A961EF3817A4");
		#endregion

		#region Субъекты.

		/// <summary>
		/// OID группы "Редакторы ФЛ".
		/// </summary>
		public static readonly DS.OID PhysicalPersonEditorsGroupOID = OID.FromString("000000006396A46E41A744C7BDFA699427C7EE2F");
		#endregion

		#region Прочие.
		/// <summary>
		/// OID.
		/// </summary>
		public static readonly DS.OID ViewMapsOfIndividualAttributesGroupOID = OID.FromString("00000004C507DB2552BF4F1DA0886D229A1DEBA7");
		#endregion
	}
}
