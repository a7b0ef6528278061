using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Класс для работы с DataGridView
    /// </summary>
    class DataGridViewEx
        : DataGridView
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public DataGridViewEx()
        {
            // Double buffering reduces flicker when the grid repaints often, for example while
            // scrolling.
            DoubleBuffered = true;
            BackgroundColor = SystemColors.Window;
        }

        /// <summary>
        /// Свойство StopPainting. Останавливает отрисовку изображения.
        /// </summary>
        public bool StopPainting
        {
            get;
            set;
        }

        /// <summary>
        /// Битый кэш
        /// </summary>
        public bool CacheDirty
        {
            get;
            set;
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            // Every scroll marks the cache dirty. This class only sets the flag and never clears
            // it.
            CacheDirty = true;
            base.OnScroll(e);
        }
        /// <summary>
        /// Отрисовывает изображение
        /// </summary>
        /// <param name="e">Параметры отрисовки</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Прерывает Paint, если устоновлено свойство StopPainting
            if (StopPainting) return;
            // While StopPainting is true, nothing is drawn. After clearing it, the grid must be
            // invalidated, or it stays stale until the next paint request.
            base.OnPaint(e);
        }

        /// <summary>
        /// Выдает вертикальную полосу прокрутки
        /// </summary>
        public ScrollBar VerticalScrollBar
        {
            get
            {
                // Makes the protected vertical scroll bar available to other classes.
                return base.VerticalScrollBar;
            }
        }

        /// <summary>
        /// Обработка нажатий клавиш
        /// </summary>
        /// <param name="e">Параметры нажатия клавиши</param>
        /// <returns>true, если клавиша обработана</returns>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Enter is reported as handled and does nothing, so the grid does not move to the next
            // row.
            if (e.KeyCode == Keys.Return)
            {
                return true;
            }

            return base.ProcessDataGridViewKey(e);
        }

        internal void SetSelectedRow(int rowIndex, bool selected)
        {
            // Gives code in this assembly access to the protected SetSelectedRowCore.
            SetSelectedRowCore(rowIndex, selected);
        }


    }
}
