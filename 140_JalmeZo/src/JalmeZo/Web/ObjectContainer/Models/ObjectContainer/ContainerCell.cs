using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    /// <summary>
    /// Ячейка изменяющая вид при нажатии.
    /// </summary>
    public class ContainerCell
    {
        /// <summary>
        /// Прочитано.
        /// </summary>
        public bool Readed;

        /// <summary>
        /// Holder.
        /// </summary>
        public IObjectHolder ObjectHolder;

        /// <summary>
        /// Информация о колонке.
        /// </summary>
        public ColumnInfo ColumnInfo;
    }
}
