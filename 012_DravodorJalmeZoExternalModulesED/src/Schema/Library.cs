using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema
{
	/// <summary>
	/// Объекты, атрибуты и категории библиотеки.
	/// </summary>
	public static class Library
	{
		/// <summary> Объекты. </summary>
	    public static class Objects
	    {
			/// <summary>
			/// Идентификатор объекта библиотеки.
			/// </summary>
	        public static OID LibraryOID = ApplicationServer.Converters.OID.FromString("00000000F764DFA27C8E4778B0C6322A0247868D");
	    }

		/// <summary>
		/// Категория библиотеки.
		/// </summary>
		public static class Category
		{
			/// <summary>
			/// Unique category name; the ID below must stay paired with this name in existing
			/// libraries.
			/// </summary>
			public const string Name = "JalmeZo.EDMS.Recurrent tasks.Library";
			public static OID ID = ApplicationServer.Converters.OID.FromString("00000004066CACF4569D4624BCD756C3DEF60DE4");
		}


		/// <summary>
		/// Атрибуты библиотеки.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// Параметр библиотеки конвертации напоминаний. Напоминания конвертированы.
			/// </summary>
			public static class ConvertationOldRemindersDone
			{
				/// <summary>
				/// Flag stored on the library object once old reminders have been converted; its
				/// tag must not change or conversion would run again.
				/// </summary>
				public static TPropertyTag Tag = PropertyTag.FromString("0x84E0000B");
			}

			/// <summary>
			/// Признак того, что срок задачи напоминания является датой активации.
			/// </summary>
			public static class TaskTermIsActivationDate
			{
			    /// <summary>
			    /// Attribute name and tag identify the same stored property; change neither without
			    /// the other.
			    /// </summary>
			    public const string Name = "Reminder task term is activation date";
				public static TPropertyTag Tag = PropertyTag.FromUInt32(2153119755);
			}
		}
	}
}
