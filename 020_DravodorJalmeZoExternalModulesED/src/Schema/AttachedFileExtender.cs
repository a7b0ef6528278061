using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Schema
{
	/// <summary>
	/// Holds the fixed identifiers of the "Attached file" category; the name and tag must match the
	/// category as it was declared in the designer.
	/// </summary>
	public class AttachedFileExtender
	{
		/// <summary>
		/// Категория "Прикреплённый файл".
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя категории, указанное в дизайнере.
			/// </summary>
			public const string Name = "JalmeZo.EDI.Attached file";

			/// <summary>
			/// Идентификатор категории.
			/// </summary>
			public static OID ID = Converters.OID.FromString("0000000434C3A834BDD24FEF925A3D108A0EDAE8");
		}

		/// <summary>
		/// Атрибуты категории, указанные в дизайнере.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Тело с ЭЦП.
			/// </summary>
			public static class BodyWithSignature
			{
				/// <summary>
				/// Имя атрибута, указанное в дизайнере.
				/// </summary>
				public const string Name = "Body with signature";

				/// <summary>
				/// Идентификатор свойства.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromUInt32(0xC3000102);
			}
		}
	}
}
