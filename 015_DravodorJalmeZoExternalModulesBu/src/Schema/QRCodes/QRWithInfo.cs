using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes
{
	/// <summary>
	/// Схема сценария "Создать на основании документ с информацией"
	/// </summary>
	public static class QRWithInfo
	{
		/// <summary>
		/// Схема категории сценария "Создать на основании документ с информацией"
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.QR codes.Generate PDF with document information";
			/// <summary>
			/// The QR schemas name this field ID instead of OID. Callers must use ID.
			/// </summary>
			public static readonly DS.OID ID = OID.FromString("000000044AF227C6FC804B83B5B767B0F5FB7A45");
		}
	}
}
