using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema
{
	/// <summary>
	/// 00000004E614B9A6 1B6E4B91 95A79E6D 757A2823
	/// Содержит описание объекта. Сам по себе он существует редко: на пример документы бывают только с учетной карточкой, папки с описанием папки.
	/// Наследует категорию "JalmeZo.Категория документа без кодификатора записей", делается синхронным
	/// </summary>
	public class EDMS_DocumentWithCodifier
	{
		/// <summary>
		/// Unique category name. It stays paired with CategoryId below, so if one changes, the
		/// other must change to match.
		/// </summary>
		public const string Name = "JalmeZo.Business logic.EDMS.Document with codifier";
		/// <summary>
		/// Parsed once, when the class is first used. A malformed hex string would make that first
		/// access fail with a type initialization error.
		/// </summary>
		public static DS.OID CategoryId = Converters.OID.FromString ("00000004E614B9A61B6E4B9195A79E6D757A2823");
	}
}
