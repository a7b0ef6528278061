using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes
{
	/// <summary>
	/// Схема сценария "Создать подписанный PDF документ с расчетом контрольной суммы"
	/// </summary>
	public static class SignDocumentAndAddSignedPDF
	{
		/// <summary>
		/// Схема категории сценария "Создать подписанный PDF документ с расчетом контрольной суммы"
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.QR codes.Sign document and add signed PDF";
			/// <summary>
			/// Category identifier for the sign-and-add-PDF scenario.
			/// </summary>
			public static readonly DS.OID ID = OID.FromString("00000004244AA6FAEDCD40EFAC5CF5D2558DDE13");
		}
	}
}
