using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes
{
	/// <summary>
	/// Схема сценария "Создать PDF с участниками, которые поставили подпись в документе 'Графический объект подписи/факсимиле'"
	/// </summary>
	public static class QRWithPersonsWhoDigitallySigned
	{
		/// <summary>
		/// Схема категории сценария "Создать PDF с участниками, которые поставили подпись в документе 'Графический объект подписи/факсимиле'"
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.QR codes.Generate PDF with persons who digitally signed";
			/// <summary>
			/// Category identifier for the PDF-with-signers scenario.
			/// </summary>
			public static readonly DS.OID ID = OID.FromString("00000004DAC5861523B54410AD706AEC2E98DF5C");
		}
	}
}
