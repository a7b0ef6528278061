using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis
{
	/// <summary>
	/// Contract for turning one history event into a short and a full human-readable description;
	/// every method returns both strings through out parameters and takes names as deferred values
	/// rather than resolved strings.
	/// </summary>
	internal interface IDescriptionEmitter
	{
		/// <summary>
		/// Unlike DescribeChildRefCopied, which records a reference added to an existing object,
		/// this describes a copy of the object itself placed into an attribute.
		/// </summary>
		void DescribeChildCopied(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяСкопированногоОбъекта,
			IDefferedStringValue отображаемоеИмяКатегорииСкопированногоОбъекта,
			IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылСкопированОбъект,
			DS.TPropertyTag tag
		);

		/// <summary>
		/// Создан подобъект
		/// </summary>
		void DescribeChildCreated(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяСозданногоПодобъекта,
			IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданПодобъект,
			DS.TPropertyTag tag,
			string categoryDisplayName
		);

		/// <summary>
		/// Counterpart of DescribeChildCreated for the parent's side of the event: it receives the
		/// display name of the created object's parent instead of the created subobject's own name.
		/// </summary>
		void DescribeChildCreatedDelegatedFromParent(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяРодителяСозданногоОбъекта,
			IDefferedStringValue отображаемоеИмяАтрибутаВКоторомСозданОбъект,
			DS.TPropertyTag tag,
			string categoryDisplayName
		);

		/// <summary>
		/// Вставить в новое место с удалением из старого (перетащить)
		/// </summary>
		void DescribeChildMovedTo(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта,
			IDefferedStringValue отображаемоеИмяКатегорииПеремещённогоПодобъекта,
			IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект,
			IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект,
			IDefferedStringValue отображаемоеИмяОбъектаИзКоторогоБылПеремещёнПодобъект,
			IDefferedStringValue отображаемоеИмяКатегорииОбъектаИзКоторогоБылПеремещёнПодобъект,
			DS.TPropertyTag tag
			);

		/// <summary>
		/// Describes the same move as DescribeChildMovedTo from the source container's side, so it
		/// receives the destination object and its category instead of the origin; the tag is
		/// therefore named containerTag.
		/// </summary>
		void DescribeChildMovedFrom(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяПеремещённогоПодобъекта,
			IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылПеремещёнПодобъект,
			IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылПеремещёнПодобъект,
			IDefferedStringValue отображаемоеИмяОбъектаВКоторыйБылПеремещёнПодобъект,
			IDefferedStringValue отображаемоеИмяКатегорииОбъектаВКоторыйБылПеремещёнПодобъект,
			DS.TPropertyTag containerTag
		);

		/// <summary>
		/// Вставить в новое место без удаления из старого (копировать)
		/// </summary>
		void DescribeChildRefCopied(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаДобавлена,
			IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаДобавлена,
			IDefferedStringValue отображаемоеИмяАтрибутаВКоторыйБылаДобавленаСсылкаНаОбъект,
			DS.TPropertyTag tag
		);

		/// <summary>
		/// Удалить ссылку на объект
		/// </summary>
		void DescribeChildRefDeleted(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяОбъектаСсылкаНаКоторыйБылаУдалена,
			IDefferedStringValue отображаемоеИмяКатегорииОбъектаСсылкаНаКоторыйБылаУдалена,
			IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылаУдаленаСсылкаНаОбъект,
			DS.TPropertyTag tag
			);

		/// <summary>
		/// Удалить объект
		/// </summary>
		void DescribeChildRemoved(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяУдалённогоПодобъекта,
			IDefferedStringValue отображаемоеИмяКатегорииУдалённогоПодобъекта,
			IDefferedStringValue отображаемоеИмяАтрибутаИзКоторогоБылУдалёнПодобъект,
			DS.TPropertyTag tag
		);

		/// <summary>
		/// Изменён обычный объект
		/// </summary>
		void DescribeObjectModified(
			out string shortDescription,
			out string description,

			// ВАЖНО: все эти параметры -- список, потомучто иногда в один объект добавляется уже существующая ссылка
			// -- например, при добавлении уже существующего ответственного. В этом случае затрагиваются два свойства.
			// Во всех остальных случаях, конечно, должен быть всего один элемент в списке.
			// Могут быть каждый либо "установлено в", либо "очищено и установлено в", но не так, что одно "установлено в",
			// а другое "очищено и установлено в".

			bool значенияАтрибутовБылиУстановленыИНеУдалены,
			IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта,
			IList<IDefferedStringValue> newValues,
			IList<IDefferedStringValue> oldValues,
			string categoryDisplayName
		);

		/// <summary>
		/// Изменён объект через подобъект, используется только для объектов со станадартным описателем действий
		/// Смысл
		/// В Страхуемом объекте {this} вы изменили отчество на Бобович, а было Александрович.
		/// </summary>
		void DescribeObjectModifiedDelegatedFromSubobject(
			out string shortDescription,
			out string description,
			bool значенияАтрибутовБылиУстановленыИНеУдалены,
			IList<IDefferedStringValue> отображаемыеИменаМодифицированныхАтрибутовОбъекта,
			IList<IDefferedStringValue> отображаемыеИменаСтарыхЗначенийСвойствОбъекта,
			IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта,
			IDefferedStringValue старыеЗначенияСвойствОбъекта
		);

		/// <summary>
		/// Удален из группы пользователь
		/// </summary>
		void DescribeGroupChildUserRemoved(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта,
			IDefferedStringValue userCategory
		);

		/// <summary>
		/// Добавлен в группу пользователь
		/// </summary>
		void DescribeGroupChildUserAdded(
			out string shortDescription,
			out string description,

			IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта,
			IDefferedStringValue userCategory
		);


		/// <summary>
		/// Group-in-group membership takes only the group's display name, with no category, unlike
		/// the user variants, which also pass userCategory.
		/// </summary>
		void DescribeGroupChildGroupAdded(
			out string shortDescription,
			out string description,
			IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта
		);

		/// <summary>
		/// Mirror of DescribeGroupChildGroupAdded for removal; takes the same single display name.
		/// </summary>
		void DescribeGroupChildGroupRemoved(
			out string shortDescription,
			out string description,
			IDefferedStringValue отображаемоеИмяМодифицированногоОбъекта
		);
	}
}
