namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Columns
{
using System.Linq;


    /// <summary>
    /// Имя колонки нужно для хранения размера и порядка колонок в настройках пользователя
    /// </summary>
    public class ColumnData
    {
        public string UniqueName { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Keeps the order of the input columns, so index i of the result matches columns[i].
        /// </summary>
        public static string[] GetColumnDisplayNames(ColumnData[] columns)
        {
            return columns.Select(x => x.DisplayName).ToArray();
        }
    }
}
