using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands
{
	/// <summary>
	/// Описывает схемы объектов, используемые сценарием "Развернуть содержимое каталога с настройкой доступа к командам"
	/// </summary>
	public static class Schema
	{
		/// <summary>
		/// Описывает схему категории сценария "Развернуть содержимое каталога с настройкой доступа к командам"
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// The name uses a dotted key form instead of the "JalmeZo.Business logic" prefix used
			/// by the other categories.
			/// </summary>
			public const string Name = "Category.ExpandingFolderWithAccessCapabilitiesToCommands";
			public static DS.OID ID = OID.FromString("00000004E80C2761282147A4B5D03D437A400F64");
		}

		/// <summary>
		/// Описывает объекты, созданные для использования в сценарии "Развернуть содержимое каталога с настройкой доступа к командам"
		/// </summary>
		public static class Objects
		{
			/// <summary>
			/// OID каталога, который используется для передачи списка групп пользователей, которым заблокирован доступ к 
			/// дочерним командам сценария "Развернуть содержимое каталога с настройкой доступа к командам"
			/// </summary>
			public static DS.OID AccessToBlockedCommandsGroupOID = OID.FromString("00000004FF973769CB454D879F658176257D45C6");
		}

		/// <summary>
		/// Описывает схему атрибутов, используемых в категории сценария "Развернуть содержимое каталога с настройкой доступа к командам"
		/// </summary>
		public static class Attributes
		{
			public static class SettingAccessToFolderCommands
			{
				public const string Name = "Setting access to folder commands";
				/// <summary>
				/// Tag parsed from decimal text. The same parsing rule applies as for the QR
				/// settings.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(UInt32.Parse("1343029251"));
			}
		}
	}
}
