using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes
{
	/// <summary>
	/// Схема сценария "Создать на основании шаблона документ с информацией"
	/// </summary>
	public static class QRWithInfoFromTemplate
	{
		/// <summary>
		/// Схема категории сценария "Создать на основании шаблона документ с информацией"
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.QR codes.Generate PDF with document information from template";
			/// <summary>
			/// Identifies the template-based variant. It is kept separate from QRWithInfo.
			/// </summary>
			public static readonly DS.OID ID = OID.FromString("00000004E407D70F92214613AB0D6D68CE8408E2");
		}
	}
}
