using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl
{
	/// <summary>
	/// Editor for one object property, holding its value as plain text, as an ObjectProperty and as
	/// an object.
	/// </summary>
	public interface IObjectPropertyValueEditControl
	{
		/// <summary>
		/// Встраиваемый в представление сложный контрол, для редактирования свойства объекта
		/// </summary>
		Control EditControl { get; }
		/// <summary>
		/// Текстовое значение контрола
		/// </summary>
		string FormattedValue { get; set; }
		/// <summary>
		/// Особый бинарный объект, для представления в редакторе
		/// </summary>
		ObjectProperty ObjectPropertyValue { get; set; }

		/// <summary>
		/// Объект, редактируемый таким редактором
		/// </summary>
		object Value { get; set; }

		/// <summary>
		/// Атрибут, с настройками для редактора
		/// </summary>
		IAttributeDescriptionHolder Attribute { get; set; }

		/// <summary>
		/// Провайдер ошибок, связанный с EditControl
		/// </summary>
		ErrorProvider ErrorProvider { get; }
		/// <summary>
		/// Resets the edited value.
		/// </summary>
		void Clear();

		/// <summary>
		/// Событие, возникающее после установки нового значения источником - контролом редактирования значения свойства
		/// </summary>
		event EventHandler OnValueChanged;
		/// <summary>
		/// Событие, возникающее до установки нового значения внутренней свойства <see cref="IObjectPropertyValueEditControl.Value"/>
		/// контрола редактирования значения свойства
		/// </summary>
		event ValueChangingCancelEventHandler OnValueChanging;
	}

	/// <summary>
	/// Handlers of OnValueChanging can cancel a change before Value is replaced.
	/// </summary>
	public delegate void ValueChangingCancelEventHandler(object sender, ValueChangingCancelEventArgs e);
}
