using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising.Schema
{
	/// <summary>
	/// Схема настроек модуля, содержащего функциональность рекламных сообщений
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Категория настроек модуля "Рекламные сообщения"
		/// </summary>
		public static class Category
		{
			public const string Name = "JalmeZo.Business logic.Advertising.Settings";
			/// <summary>
			/// This field is not readonly, so the ID can be reassigned at run time.
			/// </summary>
			public static DS.OID ID = OID.FromString("000000043F1610D8BF704C7CA86A76C01796A7F0");
		}

		/// <summary>
		/// Атрибуты настроек модуля "Рекламные сообщения"
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Схема атрибута "Включить рекламные сообщения"
			/// </summary>
			public static class EnableAdvertisingMessages
			{
				public const string Name = "Enable advertising messages";
				/// <summary>
				/// Parsed with UInt32.Parse. Invalid text fails when the class is first used.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(UInt32.Parse("2133196811"));
			}

			/// <summary>
			/// Схема атрибута "Последний отображенный в клиенте рекламный пост"
			/// </summary>
			public static class LastMessageDisplayed
			{
				public const string Name = "Last message displayed";
				/// <summary>
				/// Holds which advertising post was shown last in the client.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(UInt32.Parse("2133262400"));
			}
		}
	}
}
