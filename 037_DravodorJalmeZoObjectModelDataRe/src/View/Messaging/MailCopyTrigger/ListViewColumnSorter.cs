using System.Windows.Forms;
using System.Collections;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger
{
    /// <summary>
    /// Orders ListView rows by the text of one column, ignoring case.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;

        // Конструктор класса. Данному параметру сравнения 
        // присваивается значение по умолчанию - 0.
        public ListViewColumnSorter()
        {
            // Инициализируем номер столбца по умолчанию.
            ColumnToSort = 0;

            // Инициализируем порядок сортировки по умолчанию.
            OrderOfSort = SortOrder.None;

            // Инициализируем объект CaseInsensitiveComparer. 
            ObjectCompare = new CaseInsensitiveComparer();
        }

        // Это метод, реализованный в интерфейсе IComparer. 
        // Он используется для сравнения двух объектов.
        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            // Приводим тип объекта к типу ListViewItem.
            listviewX = (ListViewItem)x;
            // Both arguments must be ListViewItems. A row with no subitem at SortColumn compares
            // as empty text when that column is sorted.
            listviewY = (ListViewItem)y;

            // Сравним два объекта.
            compareResult = ObjectCompare.Compare(
                ColumnToSort < listviewX.SubItems.Count ? listviewX.SubItems[ColumnToSort].Text : string.Empty,
                ColumnToSort < listviewY.SubItems.Count ? listviewY.SubItems[ColumnToSort].Text : string.Empty);

            // Был выбран порядок сортировки По возрастанию и 
            // результат сравнения.
            if (OrderOfSort == SortOrder.Ascending)
            {
                return compareResult;
            }
            // Был выбран порядок сортировки По убыванию и 
            // результат сравнения.
            else if (OrderOfSort == SortOrder.Descending)
            {
                // Negating the result reverses the ascending order.
                return (-compareResult);
            }
            // Порядок сортировки не задан.
            else
            {
                // With no order chosen, every pair compares equal.
                return 0;
            }
        }

        // Аксессор для номера сравниваемого столбца.
        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        // Аксессор для порядка сортировки
        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }

    }
}
