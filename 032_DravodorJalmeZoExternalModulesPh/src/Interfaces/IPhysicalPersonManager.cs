using System;

namespace Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces
{
	/// <summary>
	/// Интерфейс менеджера физических лиц.
	/// </summary>
	public interface IPhysicalPersonManager : IDisposable
	{
		/// <summary>
		/// Создать объект(ы) во внешней метабазе.
		/// </summary>
		/// <param name="physicalPersonInfos">Данные о новом физическом лице.</param>
		/// <param name="physicalPersonChangeReason">Причина создания лица.</param>
		/// <returns>ОID’ы созданых объектов во внешней метабазе.</returns>
		DS.OID[] Create(PhysicalPersonInfo[] physicalPersonInfos, PhysicalPersonChangeReason physicalPersonChangeReason);

		/// <summary>
		/// Получить данные о физическом лице (лицах).
		/// </summary>
		/// <param name="physicalPersonOIDs">Массив OID'ов запрашиваемых лиц.</param>
		/// <param name="physicalPersonFields">Запрашиваемые атрибуты лиц.</param>
		/// <returns>Данные о лицах.</returns>
		PhysicalPersonInfo[] GetInfos(DS.OID[] physicalPersonOIDs, params PhysicalPersonField[] physicalPersonFields);

		/// <summary>
		/// Проверить существование значения в словарях.
		/// </summary>
		/// <param name="values">Значения.</param>
		/// <param name="physicalPersonDictionaries">Словари для каждого из значений.</param>
		/// <param name="createIfNotExists">Создать ли значения, если они не существуют.</param>
		/// <returns>OID'ы значений в словарях.</returns>
		DS.OID[] CheckValuesInDictionaries(string[] values, PhysicalPersonDictionary[] physicalPersonDictionaries, bool createIfNotExists);

		/// <summary>
		/// Изменить данные о физическом лице.
		/// </summary>
		/// <param name="physicalPersonOID">OID лица.</param>
		/// <param name="physicalPersonChangeReason">Причина изменения.</param>
		/// <param name="physicalPersonInfo">Данные о физическом лице после изменения.</param>
		/// <param name="fieldsToChange">Поля, в которых произошли изменения.</param>
		void Change(DS.OID physicalPersonOID, PhysicalPersonChangeReason physicalPersonChangeReason, PhysicalPersonInfo physicalPersonInfo, PhysicalPersonField fieldsToChange);

		/// <summary>
		/// Проверить возможность удаления и удалить физическое лицо.
		/// </summary>
		/// <param name="deleteFromOID"> OID документа, источника изменений.</param>
		/// <param name="physicalPersonOIDs">OID лица.</param>
		/// <param name="physicalPersonChangeReason">Причина изменения.</param>
		bool[] Delete(DS.OID deleteFromOID, DS.OID[] physicalPersonOIDs, PhysicalPersonChangeReason physicalPersonChangeReason);
		
		/// <summary>
		/// Получить отформатированный по маске адрес физического лица.
		/// </summary>
		/// <param name="physicalPersonOIDs">Массив OID'ов физических лиц</param>
		/// <param name="physicalPersonAddressFormat">Маска форматирования.</param>
		/// <returns>Массив отформатированных адресов физических лиц.</returns>
		string[] GetFormattedPhysicalPersonAddress(DS.OID[] physicalPersonOIDs, PhysicalPersonAddressFormat physicalPersonAddressFormat);
	}
	
	/// <summary>
	/// Форматы вывода адреса физического лица
	/// </summary>
	[Flags]
	public enum PhysicalPersonAddressFormat
	{
		/// <summary>
		/// Область.
		/// </summary>
		Region = 1,

		/// <summary>
		/// Район.
		/// </summary>
		District = 2,

		/// <summary>
		/// Населенный пункт.
		/// </summary>
		Settlement = 4,

		/// <summary>
		/// Улица.
		/// </summary>
		Street = 8,

		/// <summary>
		/// Дом.
		/// </summary>
		House = 16,

		/// <summary>
		/// Корпус.
		/// </summary>
		Building = 32,

		/// <summary>
		/// Квартира.
		/// </summary>
		Flat = 64,

		/// <summary>
		/// Индекс.
		/// </summary>
		PostIndex = 128,

		/// <summary>
		/// Маск полного формата адреса.
		/// </summary>
		FullAddress = Settlement | Street | Building | House | Flat,

		/// <summary>
		/// Маск полного формата адреса с индексом.
		/// </summary>
		PostIndexFullAddress = FullAddress | PostIndex,
	}
}
