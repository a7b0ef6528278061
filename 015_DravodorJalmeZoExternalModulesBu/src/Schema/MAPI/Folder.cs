/*
 * Holds the category name and OID of the MAPI folder schema and one attribute with its name, tag
 * and OID; inside Schema.MAPI a bare Folder means this class, not Schema.Folder.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.MAPI
{
	/// <summary>
	/// Класс для хранения схемы каталога документов
	/// </summary>
	static public class Folder
	{
		/// <summary>
		/// Схема категории каталога документов
		/// </summary>
		static public class Category
		{
			/// <summary>
			/// Имя категории
			/// </summary>
			public const string Name = "JalmeZo.Business logic.MAPI.Folder";
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045C2802A0A26B4567B8CF85AAD45EE9F3");
		}

		public static class Attributes
		{
			static public class PR_FOLDER_XVIEWINFO_E
			{
				/// <summary>
				/// Static readonly rather than const, so the text is read at run time and a change
				/// reaches other assemblies without rebuilding them.
				/// </summary>
				static public readonly string Name = "PR_FOLDER_XVIEWINFO_E";
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x36E00102");
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F8C18013218F4E3AB6EDCDCD674B8B8A");
			}
		}
	}
}
