using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes
{
	/// <summary>
	/// Схема категории "Настройки QR кодов"
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Схема категории "Настройки QR кодов"
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.QR codes settings";
			/// <summary>
			/// Settings category for QR codes. Its attributes below carry only tags.
			/// </summary>
			public static readonly DS.OID ID = OID.FromString("00000004AA3FA58BB66A443FB1C8AA07DD04BC76");
		}

		public static class Attributes
		{
			/// <summary>
			/// Схема атрибута "Включать имя организации в QR код"
			/// </summary>
			public static class IncludeOrganizationNameInQRCode
			{
				public const string Name = "Include organization name in QR code";
				/// <summary>
				/// The tag is parsed from decimal text with UInt32.Parse at type initialisation.
				/// Text that is not a valid number, or that is above UInt32.MaxValue, makes type
				/// initialisation throw.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(UInt32.Parse("1263599627"));
			}

			/// <summary>
			/// Схема атрибута "Имя организации в QR коде"
			/// </summary>
			public static class OrganizationNameForQRCode
			{
				public const string Name = "Organization name for QR code";
				/// <summary>
				/// The same parsing rule applies here: the text must be a decimal value that fits
				/// in a UInt32.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(UInt32.Parse("1458176030"));
			}
		}
	}
}
