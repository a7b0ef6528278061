using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	/// <summary>
	/// Identifiers for the person-document category and its correspondent attribute.
	/// </summary>
	public class Document
	{
		/// <summary>
		/// The instance carries no state; all members are static.
		/// </summary>
		public Document()
		{
		}


		/// <summary>
		/// Документ физического лица.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Имя (полное).
			/// </summary>
			public const string Name = "JalmeZo.Business logic.Physical person subsystem.Physical person.Document";

			/// <summary>
			/// OID.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F15164A31E0247FD8C34E151F637AC32");
		}

		/// <summary>
		/// Атрибуты.
		/// </summary>
		public static class Attributes
		{

			/// <summary>
			/// Корреспонденты - физические лица.
			/// </summary>
			public static class PhysicalPeronsCorrespondents
			{
				/// <summary>
				/// Имя (полное).
				/// </summary>
				public const string Name = "Physical perons correspondents";

				/// <summary>
				/// OID.
				/// </summary>
				public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045EFD5E034008412D999D87515145EABF");

				/// <summary>
				/// Тег.
				/// </summary>
				public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6E101F00);
			}
		}
	}
}
