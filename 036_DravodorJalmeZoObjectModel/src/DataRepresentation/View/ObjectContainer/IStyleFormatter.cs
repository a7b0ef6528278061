using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	/// <summary>
	/// Форматтер значений ячеек
	/// </summary>
	public interface IStyleFormatter
	{
		/// <summary>
		/// Вызывает форматирование стилей строки данных
		/// </summary>
		/// <param name="rowObject">объект - источник информации, связан со строкой данных в DataGridView</param>
		/// <param name="row">строка объекта DataGridView</param>
		void ApplyRowStyle(IObjectHolder rowObject, DataGridViewRow row, int rowIndex);

		/// <summary>
		/// Вызывает обработчик по корректировке стилей ячейки
		/// </summary>
		/// <param name="rowObject">объект - источник информации, связан со строкой данных в DataGridView</param>
		/// <param name="dataGridViewCellStyle"> стили ячейки</param>
		/// <param name="columnFieldSettings">Данные настройки конкретного поля объетка</param>
		/// <param name="applyed">
		/// True - стили были модифицированы
		/// False - стили не модиифицированны
		/// </param>
		void ApplyCellStyle(IObjectHolder rowObject, DataGridViewCellStyle dataGridViewCellStyle,
			IDataGridViewFieldSettings columnFieldSettings, int rowIndex, int columnIndex, out bool applyed);

	}
}
