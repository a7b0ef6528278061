using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
    /// <summary>
    /// Supplies object descriptors, filtered by the given user group identifier.
    /// </summary>
    public interface IObjectDescriptorGetter
    {
        /// <summary>
        /// Returns the descriptors visible for the given user group.
        /// </summary>
        ObjectDescriptor[] GetObjects(DS.OID userGroupFilter);
    }
	/// <summary>
	/// Интерфейс для ссылочного редактора объекта.
	/// Объявлен обобщенно, так как имеет две разновидности -
	/// <see cref="IObjectReferenceValueEditControl"/> &mdash; реализация редактора значения атрибута объекта, принимающего значение
	/// из заранее заданного списка, полученного при помощи поиска по другому виду объектов
	/// <see cref="IObjectReferenceMultiValueEditorControl"/> &mdash; ссылочный редактор, принимающий значения путем раскрытия рекомендуемого
	/// списка значений и выбора одного из них при помощи модального диалогового окна.
	/// </summary>
	public interface IObjectReferenceEdittorBaseControl
	{
		/// <summary>
		/// Опция, определяющая необходимость рекурсивного запроса значений словаря
		/// при раскрытии списка
		/// Note! 
		/// Достаточно опасная вещь особенно по производительности ... используйте с осторожностью
		/// </summary>
		bool RecursiveDictionaryQuery { get; set; }

		/// <summary>
		/// Идентификатор объекта-словаря, содержимое которого является коллекцией допустимых значений ссылочного редактора.
		/// </summary>
		DS.OID DictionaryOID { get; set; }
		/// <summary>
		/// Номер свойства, которое указывает на контейнер, содержимое которого является коллекцией допустимых значений
		/// ссылочного редактора.
		/// </summary>
		DS.TPropertyTag DictionaryContainerContents { get; set; }
		/// <summary>
		/// Номер свойства, которое указывает на иерархический контейнер словаря.
		/// </summary>
		DS.TPropertyTag DictionaryContainerHierarchy { get; set; }
		/// <summary>
		/// Ограничения для значений в контейнере, содержимое которого есть коллекция допустимых значений редактора.
		/// </summary>
		DS.TableRestriction? ContentsRestriction { get; set; }
		/// <summary>
		/// Событие, которое возникает перед выводом диалога выбора объекта.
		/// Здесь для формы выбора объекта могут быть заданы дополнительные ограничения
		/// </summary>
		event EventHandler OnBeforeSelectionFormShow;

		/// <summary>
		/// When true, the editor takes no changes from the user.
		/// </summary>
		bool ReadOnly { get; set; }
		/// <summary>
		/// Opens the dialog for choosing an object.
		/// </summary>
		void ChooseObject();
		/// <summary>
		/// When set, this getter is the source of the objects offered by the editor.
		/// </summary>
		IObjectDescriptorGetter ObjectDescriptorsGetter { get; set; }
	}

	///<summary>
	/// ссылочный редактор, принимающий значения путем раскрытия рекомендуемого
	/// списка значений и выбора одного из них при помощи модального диалогового окна.
	///</summary>
	public interface IObjectReferenceMultiValueEditorControl: IObjectReferenceEdittorBaseControl
	{
		/// <summary>
		/// Tries to match the entered text to objects; the result reports success, and ResolveState
		/// keeps the outcome.
		/// </summary>
		bool ResolveNames();
		/// <summary>
		/// Resolved means the text matches, NeedResolved means matching is still pending, and
		/// ResolvedFaild means matching failed.
		/// </summary>
		ResolveState ResolveState {get;}
		/// <summary>
		/// Raised whenever ResolveState changes, so listeners can update the display.
		/// </summary>
		event EventHandler OnResolveStateChanged;
	}

	///<summary>
	/// реализация редактора значения атрибута объекта, принимающего значение
	/// из заранее заданного списка, полученного при помощи поиска по другому виду объектов
	///</summary>
	public interface IObjectReferenceValueEditControl: IObjectReferenceEdittorBaseControl
	{
		/// <summary>
		/// Turns the button that opens the selection dialog on or off.
		/// </summary>
		bool EnableSelectButton { get; set; }
		/// <summary>
		/// Setting Cancel stops the default handling of the select button.
		/// </summary>
		event CancelEventHandler OnSelectButtonClick;

		/// <summary>
		/// Перезагружает содержимее редактора.
		/// </summary>
		void ReloadContents();

		/// <summary>
		/// Событие, которое возникает при вводе текста, не сопоставленного ни с одним значением списка.
		/// </summary>
		event CancelEventHandler UnresolvedTextInputted;

		/// <summary>
		/// When true, text that matches no item in the contents list is not accepted as the value.
		/// </summary>
		bool EnteredValueMustContainsInContentsList { get; set; }

		/// <summary>
		/// Задает режим отображения вводимых значений
		/// См перечисление <see cref="ComboBoxStyle"/> для выборки требуемого
		/// </summary>
		ComboBoxStyle DropDownStyle { get; set; }

		/// <summary>
		/// Selects the first item of the list, if there is one.
		/// </summary>
		void SetSelectionOnFirstItem();

		/// <summary>
		/// These objects are offered in addition to the dictionary contents.
		/// </summary>
		DS.OID[] AdditionalContentsItemOIDs { get; set; }

		/// <summary>
		/// These objects are kept out of the offered list even when the dictionary contains them.
		/// </summary>
		DS.OID[] HiddenContentsItemOIDs { get; set; }

		Plugins.Forms.IFormManager FormManager { get; set; }

		/// <summary>
		/// Matches the entered text to a list item; the result reports whether a match was found.
		/// </summary>
		bool ResolveValue();
		int ItemsCount { get;}
		System.Drawing.Image ButtonImageOpen { get; set; }
		System.Drawing.Image ButtonImageEdit { get; set; }
		/// <summary>
		/// When true, a value can be chosen only through the select button.
		/// </summary>
		bool SelectButtonOnly { get; set; }
		bool Autocomplete { get; set; }
	}

	/// <summary>
	/// Состояние сопоставления введенного текста со значениями редактора
	/// </summary>
	public enum ResolveState : int
	{
		/// <summary>
		/// The numeric values are fixed explicitly so that stored or compared numbers stay stable.
		/// </summary>
		Resolved = 0,
		NeedResolved = 1,
		ResolvedFaild = 2
	}
}
