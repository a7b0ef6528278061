using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema
{
	/// <summary>
	/// Атрибуты физического лица.
	/// </summary>
	public static class PropertyTags
	{
		/// <summary>
		/// Эл. почта.
		/// </summary>
		public static readonly DS.TPropertyTag Email = PropertyTag.FromUInt32(0x3003001E);

		/// <summary>
		/// Документы.
		/// </summary>
		public static readonly DS.TPropertyTag Documents = new DS.TPropertyTag { Id = 13839, Type = 7936 };

		/// <summary>
		/// Имя.
		/// </summary>
		public static readonly DS.TPropertyTag FirstName = new DS.TPropertyTag { Id = -32323, Type = 3840 };

		/// <summary>
		/// Отчество.
		/// </summary>
		public static readonly DS.TPropertyTag MiddleName = new DS.TPropertyTag { Id = -32321, Type = 3840 };

		/// <summary>
		/// Фамилия.
		/// </summary>
		public static readonly DS.TPropertyTag LastName = new DS.TPropertyTag { Id = -32322, Type = 3840 };

		/// <summary>
		/// Дата рождения.
		/// </summary>
		public static readonly DS.TPropertyTag BirthDate = new DS.TPropertyTag { Id = -30228, Type = 64 };

		/// <summary>
		/// Дата призыва.
		/// </summary>
		public static readonly DS.TPropertyTag DraftDate = new DS.TPropertyTag { Id = -32293, Type = 64 };

		/// <summary>
		/// Дата смерти.
		/// </summary>
		public static readonly DS.TPropertyTag DeathDate = new DS.TPropertyTag { Id = -32292, Type = 64 };

		/// <summary>
		/// Индекс.
		/// </summary>
		public static readonly DS.TPropertyTag PostIndex = new DS.TPropertyTag { Id = -32301, Type = 30 };

		/// <summary>
		/// Область.
		/// </summary>
		public static readonly DS.TPropertyTag Region = new DS.TPropertyTag { Id = -32303, Type = 3840 };

		/// <summary>
		/// Район.
		/// </summary>
		public static readonly DS.TPropertyTag District = new DS.TPropertyTag { Id = -32302, Type = 3840 };

		/// <summary>
		/// Населенный пункт.
		/// </summary>
		public static readonly DS.TPropertyTag Settlement = new DS.TPropertyTag { Id = -32299, Type = 3840 };

		/// <summary>
		/// Улица.
		/// </summary>
		public static readonly DS.TPropertyTag Street = new DS.TPropertyTag { Id = -30224, Type = 3840 };

		/// <summary>
		/// Корпус.
		/// </summary>
		public static readonly DS.TPropertyTag Building = new DS.TPropertyTag { Id = -32300, Type = 30 };

		/// <summary>
		/// Дом.
		/// </summary>
		public static readonly DS.TPropertyTag House = new DS.TPropertyTag { Id = -30223, Type = 30 };

		/// <summary>
		/// Квартира.
		/// </summary>
		public static readonly DS.TPropertyTag Flat = new DS.TPropertyTag { Id = -30222, Type = 30 };

		/// <summary>
		/// Телефон.
		/// </summary>
		public static readonly DS.TPropertyTag Phone = new DS.TPropertyTag { Id = -30249, Type = 30 };

		/// <summary>
		/// Сайт.
		/// </summary>
		public static readonly DS.TPropertyTag Site = new DS.TPropertyTag { Id = -30248, Type = 30 };

		/// <summary>
		/// Номер паспорта.
		/// </summary>
		public static readonly DS.TPropertyTag PassportNumber = new DS.TPropertyTag { Id = -30227, Type = 30 };

		/// <summary>
		/// Идентификационный номер.
		/// </summary>
		public static readonly DS.TPropertyTag IndentifierNumber = new DS.TPropertyTag { Id = -30226, Type = 30 };

		/// <summary>
		/// Статья словаря "Некорректные ФИО, адреса и персональные данные".
		/// </summary>
		public static readonly DS.TPropertyTag InvalidNote = new DS.TPropertyTag { Id = -32294, Type = 3840 };

		/// <summary>
		/// Категория физического лица.
		/// </summary>
		public static readonly DS.TPropertyTag CategoryOfPhysicalPerson = new DS.TPropertyTag { Id = -30252, Type = 7936 };

		/// <summary>
		/// Статус.
		/// </summary>
		public static readonly DS.TPropertyTag Status = new DS.TPropertyTag { Id = -30220, Type = 7936 };

		/// <summary>
		/// Страна (место рождения).
		/// </summary>
		public static readonly DS.TPropertyTag BirthCountry = new DS.TPropertyTag { Id = -32298, Type = 3840 };

		/// <summary>
		/// Область (место рождения).
		/// </summary>
		public static readonly DS.TPropertyTag BirthRegion = new DS.TPropertyTag { Id = -32297, Type = 3840 };

		/// <summary>
		/// Район (место рождения).
		/// </summary>
		public static readonly DS.TPropertyTag BirthDistrict = new DS.TPropertyTag { Id = -32296, Type = 3840 };

		/// <summary>
		/// Населенный пункт (место рождения).
		/// </summary>
		public static readonly DS.TPropertyTag BirthSettlement = new DS.TPropertyTag { Id = -32295, Type = 3840 };

		/// <summary>
		/// Имя (прежние).
		/// </summary>
		public static readonly DS.TPropertyTag OldFirstName = new DS.TPropertyTag { Id = -32281, Type = 3840 };

		/// <summary>
		/// Отчество (прежние).
		/// </summary>
		public static readonly DS.TPropertyTag OldMiddleName = new DS.TPropertyTag { Id = -32280, Type = 3840 };

		/// <summary>
		/// Фамилия (прежние).
		/// </summary>
		public static readonly DS.TPropertyTag OldLastName = new DS.TPropertyTag { Id = -32279, Type = 3840 };

		/// <summary>
		/// Примечание.
		/// </summary>
		public static readonly DS.TPropertyTag Note = new DS.TPropertyTag { Id = -30251, Type = 30 };

		/// <summary>
		/// Идентификатор Выборной базы.
		/// </summary>
		public static readonly DS.TPropertyTag IDVibori = new DS.TPropertyTag { Id = -32320, Type = 30 };

		/// <summary>
		/// История изменений.
		/// </summary>
		public static readonly DS.TPropertyTag HistoryOfChange = new DS.TPropertyTag { Id = -32282, Type = 7936 };

		/// <summary>
		/// Новое значение.
		/// </summary>
		public static readonly DS.TPropertyTag NewValue = new DS.TPropertyTag { Id = -32288, Type = 30 };

		/// <summary>
		/// Старое значение.
		/// </summary>
		public static readonly DS.TPropertyTag OldValue = new DS.TPropertyTag { Id = -32289, Type = 30 };

		/// <summary>
		/// Автор изменения.
		/// </summary>
		public static readonly DS.TPropertyTag AuthorChange = new DS.TPropertyTag { Id = -32284, Type = 3840 };

		/// <summary>
		/// Дата документа.
		/// </summary>
		public static readonly DS.TPropertyTag DocumentDate = new DS.TPropertyTag { Id = -32285, Type = 64 };

		/// <summary>
		/// Измененное поле.
		/// </summary>
		public static readonly DS.TPropertyTag ChangeField = new DS.TPropertyTag { Id = -32290, Type = 30 };

		/// <summary>
		/// Документ.
		/// </summary>
		public static readonly DS.TPropertyTag DocumentNumber = new DS.TPropertyTag { Id = -32286, Type = 30 };

		/// <summary>
		/// Причина изменения.
		/// </summary>
		public static readonly DS.TPropertyTag ChangeReason = new DS.TPropertyTag { Id = -32287, Type = 3840 };

		/// <summary>
		/// Дата изменения.
		/// </summary>
		public static readonly DS.TPropertyTag ModificationTime = new DS.TPropertyTag { Id = 0x3008, Type = 64 };

		/// <summary>
		/// Уникальный идентификатор.
		/// </summary>
		public static readonly DS.TPropertyTag UniqueNameChangeFiled = new DS.TPropertyTag { Id = -32689, Type = 30 };

		/// <summary>
		/// Источник информации.
		/// </summary>
		public static readonly DS.TPropertyTag SourceInformation = new DS.TPropertyTag { Id = -32663, Type = 3840 };

		/// <summary>
		/// Обязательные поля при создании.
		/// </summary>
		public static readonly DS.TPropertyTag ObligatoryFieldsForCreation = new DS.TPropertyTag { Id = -32662, Type = 11 };

		/// <summary>
		/// Обязательные поля при редактировании.
		/// </summary>
		public static readonly DS.TPropertyTag ObligatoryFieldsForEditing = new DS.TPropertyTag { Id = -32661, Type = 11 };

		/// <summary>
		/// Обязательные поля при удалении.
		/// </summary>
		public static readonly DS.TPropertyTag ObligatoryFieldsAtADelete = new DS.TPropertyTag { Id = -32660, Type = 11 };

		/// <summary>
		/// Territorial subdivision, with the same type code as the other dictionary-backed fields
		/// such as Region and Street.
		/// </summary>
		public static readonly DS.TPropertyTag TerritorialSubdivisions = new DS.TPropertyTag { Id = -32273, Type = 3840 };

		/// <summary>
		/// Gender; built from a packed 32-bit value, unlike most tags here, which set Id and Type
		/// separately.
		/// </summary>
		public static readonly DS.TPropertyTag Gender = PropertyTag.FromUInt32(0x7A8E0F00);

		/// <summary>
		/// Flag for a person from another city; type 11 is shared with the obligatory-field flags
		/// above.
		/// </summary>
		public static readonly DS.TPropertyTag FromAnotherCity = new DS.TPropertyTag { Id = -32272, Type = 11 };
	}
}
