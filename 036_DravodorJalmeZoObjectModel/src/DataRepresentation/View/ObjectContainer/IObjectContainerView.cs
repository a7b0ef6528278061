using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	/// <summary>
	/// Интерфейс представления контейнера
	/// </summary>
	public interface IObjectContainerView
	{
		/// <summary>
		/// Получает контрол представления для использования непосредственно в приложении
		/// </summary>
		Control Control { get; }

		/// <summary>
		/// Привязанные значения полей.
		/// Note!
		/// Для целей реализации быстрого доступа к заполнению значений свойств
		/// с привязкой к текущему активному контроллеру сессии jalmezo
		/// рекомндуем поручить заполнение его значений конструкторам представлений - 
		/// конструктору контрола, встроенного в контейнер
		/// конструкторам сложных форм (наследников класса Form)
		/// если этого сделать нельзя - то переопределить метод инициализации данного списка в конструкторе контейнера
		/// </summary>
		IDataGridViewFieldSettingsCollection Columns { get; }

		/// <summary>
		/// Текущий контейнер объектов
		/// </summary>
		Data.IObjectContainer ObjectContainer { get; set; }

		/// <summary>
		/// Ограничения, наложенные на значение мастер-записей
		/// </summary>
		IDictionary<string, DS.TableRestriction> Restrictions { get; }

		/// <summary>
		/// Провайдер значений по умолчанию, предзаполняющий DataGridView значениями свойств открываемого объекта
		/// </summary>
		IColumnValueProvider2 DefaultColumnValueProvider { get; }

		/// <summary>
		/// Провайдер значений, предзаполняющий DataGridView значениями свойств открываемого объекта
		/// </summary>
		IColumnValueProvider ColumnValueProvider { get; set; }

		/// <summary>
		/// Форматтер стилей контейнера по умолчанию
		/// </summary>
		IDefaultStyleFormatter DefaultStyleFormatter { get; }
		/// <summary>
		/// Форматтер стилей
		/// </summary>
		IStyleFormatter StyleFormatter { get; set; }

		/// <summary>
		/// Возвращает контрол-холдер DataGridView встроенный в представление
		/// </summary>
		DataGridView DataGridView { get;}

		/// <summary>
		/// Добавляет поля, предназначенны для построения неиспроняемой сортировки
		/// Обычно они применяются для построения иерархического вида отоборажения представления, и реализации принципоы 
		/// отображения объата в вид дерева в плоском списке представления. Подменяя собой пользовательскую сортировку, они
		/// выступают разложением дерева в плоский список возможными способами (пример - сортировкой)
		/// </summary>
		/// <param name="fields"></param>
		/// <param name="orders"></param>
		void SetFixedSort(IDataGridViewFieldSettings[] fields, SortOrder[] orders);

		/// <summary>
		/// Сортирует данные представления по указанным полям
		/// </summary>
		/// <param name="fields"></param>
		/// <param name="orders"></param>
		void Sort(IDataGridViewFieldSettings[] fields, SortOrder[] orders);

		/// <summary>
		/// Вызывает перезагрузку данных в представлении
		/// </summary>
		void Reload();

		/// <summary>
		/// Вызывает полную перезагрузку данных в представлении
		/// </summary>
		void FullDataReload();

		/// <summary>
		/// Возвращает интерфейс провайдера выбранных объектов
		/// </summary>
		ISelectionProvider3 Selection { get; }

		/// <summary>
		/// Ограничит табличные данные контейнера указанным значением
		/// </summary>
		/// <param name="restriction"></param>
		void RestrictObjectContainer(DS.TableRestriction? restriction);


		/// <summary>
		/// Событие, возникающее при выделении допустимо строки DataGridView
		/// </summary>
		event EventHandler SelectionChanged;

		/// <summary>
		/// Событие, возникающее при изменении таблицы данных.
		/// </summary>
		event EventHandler ContentChanged;

		/// <summary>
		/// Событие, которое возникает перед событием подтверждения выбора объектов 
		/// Returned  value by property Cancel defines whether operation is cancelled or whether objects have to be opened (otherwise)
		/// </summary>
		event System.ComponentModel.CancelEventHandler SelectedObjectsChoosed;

		/// <summary>
		/// Отображает превью формы
		/// </summary>
		void ShowFormPreview();

		/// <summary>
		/// Возвращает, отображается ли превью формы
		/// </summary>
		bool FormPreviewVisible { get; }

		/// <summary>
		/// Скрывает превью формы
		/// </summary>
		bool HideFormPreview();

		/// <summary>
		/// Выполняет действия ассоциированные с закрытием формы предпросмотра
		/// </summary>
		ShutdownStatus ShutdownPreviewForm();

		/// <summary>
		/// Выполняет запрос на возможность закрытия формы предпросмотра
		/// </summary>
		/// <param name="shutdownMode">типы  закрытия</param>
		ShutdownStatus FormPreviewQueryShutdown(ShutdownMode shutdownMode);

		/// <summary>
		/// Завершает предпросмотр формы.
		/// </summary>
		void ForceShutdownFormPreview();

		/// <summary>
		/// Задает ориентацию просматриваемой формы
		/// </summary>
		Orientation FormPreviewOrientation { get; set; }

		/// <summary>
		/// Задает позицию разделителя
		/// </summary>
		int SplitterDistance { get; set; }

		/// <summary>
		/// Возвращает активную форму предпросмотра
		/// </summary>
		Plugins.Forms.IForm ActivePreviewInplaceForm { get;}
	}
}
