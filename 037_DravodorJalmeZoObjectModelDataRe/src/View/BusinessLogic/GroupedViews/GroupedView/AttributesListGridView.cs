using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedView
{
    /// <summary>
    /// Сетка для отображения атрибутов. Сетка отображает множество экземпляров
    /// IAttributeDescriptionHolder в виде строк списка атрибутов, а
    /// пользователь может отметить активные по его мнению в данный момент
    /// строки и удалить их из списка. Доступен также функционал по перемещению
    /// выбранных строк на одну позицию вверх/вниз.
    /// Эта опция может показаться лишней, но может быть использована в случае
    /// необходимости перемещения определённого набора строк вверх или вниз
    /// (для этого есть CanSelectionUp и CanSelectionDown)
    /// </summary>
    public class AttributesListGridView : DataGridView
    {
        /// <summary>
        /// Колонка для отображения имени атрибута
        /// </summary>
        private DataGridViewTextBoxColumn _AttributeNameColumn;
        /// <summary>
        /// Колонка для удаления атрибута из множества, которое
        /// визуализирует это представление
        /// </summary>
        private DataGridViewImageColumn _DeleteAttributeColumn;
        /// <summary>
        /// Инициализировано ли представление
        /// </summary>
        private bool _Initialized = false;
        /// <summary>
        /// Настраемая пользователем величина, полезная при необходимости ограничения количества
        /// использумых атрибутов
        /// </summary>
        private int _MaxAttributesCount;
        /// <summary>
        /// Изображение-клетка, используемся при удалении атрибутов
        /// </summary>
        private Bitmap _DeleteCellImg;

        /// <summary>
        /// Необходим для поддержки конструктора Designer
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Событие, которое происходит при изменении атрибутов в представлении
        /// </summary>
        public event EventHandler CollectionChanged;

        /// <summary>
        /// Величина, которая ограничивает количество атрибутов в представлении
        /// </summary>
        public int MaxAttributesCount
        {
            get
            {
                return this._MaxAttributesCount;
            }
            set
            {
                this._MaxAttributesCount = value;
            }
        }

        /// <summary>
        /// Все атрибуты в представлении, returns a new object 
        /// </summary>
        public IAttributeDescriptionHolder[] Attributes
        {
            get
            {
                List<IAttributeDescriptionHolder> allAttributes = new List<IAttributeDescriptionHolder>();
                // Rows are read in display order, so the array follows the user's ordering; a new
                // array is built on each call.
                foreach (DataGridViewRow row in this.Rows)
                {
                    allAttributes.Add(this._DataGridViewRowAttributeTag[row]);
                }
                return allAttributes.ToArray();
            }
        }

        /// <summary>
        /// Выбранные атрибуты (подсвеченные мышкой строки), returns new object
        /// </summary>
        public IAttributeDescriptionHolder[] SelectedAttributes
        {
            get
            {
                List<IAttributeDescriptionHolder> selectedAttributes = new List<IAttributeDescriptionHolder>();
                // An empty selection gives an empty array, never null.
                if (this.SelectedRows.Count == 0)
                {
                    return selectedAttributes.ToArray();
                }
                // This follows SelectedRows order, not row position;
                // GetSelectedRowsWithCorrectPositionOrder gives position order.
                foreach (DataGridViewRow row in this.SelectedRows)
                {
                    selectedAttributes.Add(this._DataGridViewRowAttributeTag[row]);
                }
                return selectedAttributes.ToArray();
            }
        }

        /// <summary>
        /// Отображаемые имена атрибутов, добавленных в представление
        /// </summary>
        private Dictionary<IAttributeDescriptionHolder, string> _AttributeTagWithDisplayName = new Dictionary<IAttributeDescriptionHolder, string>();

        /// <summary>
        /// Поиск экземпляра атрибута по экзмепляру строки списка атрибутов
        /// </summary>
        private Dictionary<DataGridViewRow, IAttributeDescriptionHolder> _DataGridViewRowAttributeTag = new Dictionary<DataGridViewRow, IAttributeDescriptionHolder>();

        /// <summary>
        /// Поиск экземпляра строки списка атрибутов по экзмепляру атрибута
        /// </summary>
        private Dictionary<IAttributeDescriptionHolder, DataGridViewRow> _AttributeTagDataGridViewRow = new Dictionary<IAttributeDescriptionHolder, DataGridViewRow>();

        /// <summary>
        /// Переключает события DataGridView.SelectionChanged. Используется в AddAttribute,
        /// чтобы в момент изменений в сетке происходило одно заключительное событие SelectionChanged
        /// </summary>
        private bool _MaySelectionChanged = true;

        /// <summary>
        /// Отложенные аргументы события изменения выбора, сохранённые
        /// в состоянии _MaySelectionChanged = false
        /// </summary>
        private EventArgs _SelectionChanged = EventArgs.Empty;

        /// <summary>
        /// Конструктор
        /// </summary>
        public AttributesListGridView() : base()
        {
            InitializeComponent();
            // The default limit is three attributes; callers can change it through
            // MaxAttributesCount.
            this._MaxAttributesCount = 3;
        }

        /// <summary>
        /// Событие DataGridView.OnCreateControl.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The flag keeps the columns from being added twice; in design mode no columns are
            // added.
            if (this.DesignMode || this._Initialized)
            {
                return;
            }
            this._Initialized = true;
            this.InitializeDataGrid();
        }

        /// <summary>
        /// Инициализация DataGridView в режиме выполнения
        /// </summary>
        private void InitializeDataGrid()
        {
            //настройка сетки
            this.RowHeadersVisible = false;
            // Users cannot add or delete rows directly, so every change goes through AddAttribute
            // or RemoveAttribute and keeps the lookup maps in step with Rows.
            this.ColumnHeadersVisible = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ScrollBars = ScrollBars.Vertical;
            this.BorderStyle = BorderStyle.Fixed3D;
            this.BackgroundColor = Color.White;
            //инициализация ячейки
            this._DeleteCellImg = Dravodor.JalmeZo.ObjectModel.Properties.Resources.delete2; ;

            //колонка имён атрибутов
            this._AttributeNameColumn = new DataGridViewTextBoxColumn();
            this._AttributeNameColumn.Name = "AttributeNameColumn";
            this._AttributeNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._AttributeNameColumn.ReadOnly = true;

            //колонка кнопок
            this._DeleteAttributeColumn = new DataGridViewImageColumn();
            this._DeleteAttributeColumn.HeaderText = "";
            this._DeleteAttributeColumn.Name = "DeleteAttributeColumn";
            this._DeleteAttributeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

            //добавляем колонки
            this.Columns.AddRange(new DataGridViewColumn[] { this._AttributeNameColumn, this._DeleteAttributeColumn });
        }

        /// <summary>
        /// Событие пользователя (удаление атрибута).
        /// </summary>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // After the base handling, only a left click on column 1 (the delete image) of a data
            // row removes that row's attribute; the header row has index -1.
            base.OnCellMouseClick(e);
            //удаляем только по щелчку левой кнопкой мыши на колонке кнопок в строке с данными
            if (e.Button != MouseButtons.Left || e.ColumnIndex != 1 || e.RowIndex == -1)
            {
                return;
            }
            //удаляем атрибут...
            this.RemoveAttribute(this._DataGridViewRowAttributeTag[this.Rows[e.RowIndex]]);
        }

        /// <summary>
        /// Событие пользователя (удаление атрибутов)
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Delete removes every selected attribute, raising CollectionChanged once per removed
            // attribute.
            if (e.KeyCode != Keys.Delete)
            {
                return;
            }
            //удаляем выбранные атрибуты...
            this.RemoveAttributes(this.SelectedAttributes);
        }

        /// <summary>
        /// Отрисовка подсказки, если в представлении нет атрибутов
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The hint is drawn only over an empty grid at run time.
            if (this.DesignMode || this.Rows.Count != 0)
            {
                return;
            }
            using (StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                e.Graphics.DrawString(Resources.GroupedViewGroupByRequired, this.Font, Brushes.Black,
                    this.ClientRectangle, format);
            }
        }

        /// <summary>
        /// Очищает все атрибуты в представлении
        /// </summary>
        public void Clear()
        {
            // Clear() raises CollectionChanged; Clear(false) clears without raising it.
            this.Clear(true);
        }

        /// <summary>
        /// Очищает все атрибуты в представлении
        /// </summary>
        /// <param name="withCollectionChangedEvent">Какой выполняется вызов - с обработкой
        /// метода CollectionChanged или нет</param>
        public void Clear(bool withCollectionChangedEvent)
        {
            // The three maps and Rows must always describe the same set of attributes, so they are
            // cleared together.
            this._AttributeTagWithDisplayName.Clear();
            this._DataGridViewRowAttributeTag.Clear();
            this._AttributeTagDataGridViewRow.Clear();
            this.Rows.Clear();
            // '&' evaluates both operands; the event fires once for the whole clear, and only when
            // there is a subscriber and the caller asked for it.
            if (this.CollectionChanged != null & withCollectionChangedEvent)
            {
                this.CollectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Удаляет атрибуты из представления
        /// </summary>
        public void RemoveAttributes(params IAttributeDescriptionHolder[] attributes)
        {
            // Removing an empty set raises no event.
            if (attributes.Length == 0)
            {
                return;
            }
            foreach (IAttributeDescriptionHolder attribute in attributes)
            {
                this.RemoveAttribute(attribute);
            }
        }

        /// <summary>
        /// Удаляет атрибут из представления
        /// </summary>
        public void RemoveAttribute(IAttributeDescriptionHolder attribute)
        {
            // Attributes not in the view are ignored without an event, so removing the same
            // attribute twice has no further effect.
            if (!this._AttributeTagWithDisplayName.ContainsKey(attribute))
            {
                return;
            }
            this._AttributeTagWithDisplayName.Remove(attribute);
            // The row is read from the map before the entry is dropped; both directions of the
            // mapping are removed before the row leaves the grid.
            DataGridViewRow row = this._AttributeTagDataGridViewRow[attribute];
            this._AttributeTagDataGridViewRow.Remove(attribute);
            this._DataGridViewRowAttributeTag.Remove(row);
            this.Rows.Remove(row);
            // Raised once for each removed attribute.
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Добавляет атрибуты в представление
        /// </summary>
        public void AddAttributes(IAttributeDescriptionHolder[] attributes)
        {
            this.AddAttributes(attributes, true);
        }

        /// <summary>
        /// Добавляет атрибуты в представление
        /// </summary>
        /// <param name="withCollectionChangedEvent">Какой выполняется вызов - с обработкой
        /// метода CollectionChanged или нет</param>
        public void AddAttributes(IAttributeDescriptionHolder[] attributes, bool withCollectionChangedEvent)
        {
            if (attributes.Length == 0)
            {
                return;
            }
            for (int i = 0; i < attributes.Length; i++)
            {
                // Each attribute is added on its own, so every duplicate or attribute past the
                // limit shows its own message box and is skipped while the rest are still tried.
                this.AddAttribute(attributes[i], withCollectionChangedEvent);
            }
        }

        /// <summary>
        /// Добавляет атрибут в представление
        /// </summary>
        public void AddAttribute(IAttributeDescriptionHolder attribute)
        {
            this.AddAttribute(attribute, true);
        }

        /// <summary>
        /// Добавляет атрибут в представление
        /// </summary>
        /// <param name="withCollectionChangedEvent">Какой выполняется вызов - с обработкой
        /// метода CollectionChanged или нет</param>
        public void AddAttribute(IAttributeDescriptionHolder attribute, bool withCollectionChangedEvent)
        {
            //отбтор редундантных атрибутов
            if (this._AttributeTagWithDisplayName.ContainsKey(attribute))
            {
                // Attributes are matched by dictionary key equality; a duplicate is reported and
                // not added.
                MessageBox.Show(Resources.ThereIsTheAttributeAlready, Resources.Info, 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //условие при добавлении максимального количества атрибутов - больше нельзя добавлять
            if (this.Rows.Count >= this._MaxAttributesCount)
            {
                // The limit counts rows already shown: with the default of 3, the fourth attribute
                // is refused.
                MessageBox.Show(string.Format(Resources.MaxAttributeCount, this._MaxAttributesCount), Resources.Warning
                    , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //заполняем данными соответствующие хэш-таблицы, а также рисуем строку
            this._AttributeTagWithDisplayName.Add(attribute, attribute.DisplayName);
            // SelectionChanged is held back while the row is added, because a handler reading
            // SelectedAttributes would look up the new row before it is in
            // _DataGridViewRowAttributeTag. The display name is cached at add time.
            this._MaySelectionChanged = false;
            int rowPos = this.Rows.Add(new object[] { attribute.DisplayName, this._DeleteCellImg });
            this._DataGridViewRowAttributeTag.Add(this.Rows[rowPos], attribute);
            this._AttributeTagDataGridViewRow.Add(attribute, this.Rows[rowPos]);            
            this._MaySelectionChanged = true;

            // A deferred selection change is replayed only after both maps hold the new row;
            // EventArgs.Empty marks that nothing is pending.
            if (this._SelectionChanged != EventArgs.Empty)
            {
                this.OnSelectionChanged(this._SelectionChanged);
            }

            // Fires after the selection replay, once per added attribute.
            if (this.CollectionChanged != null & withCollectionChangedEvent)
            {
                this.CollectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Событие изменения выбора строк
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            // While a row is being added, the latest selection-change arguments are stored instead
            // of raised; any earlier stored ones are overwritten.
            if (!this._MaySelectionChanged)
            {
                this._SelectionChanged = e;
                return;
            }
            //действуйте, никаких препятствий
            base.OnSelectionChanged(e);
            // Clears the pending marker so AddAttribute does not replay an event that was already
            // raised.
            this._SelectionChanged = EventArgs.Empty;
        }

        /// <summary>
        /// Перемещает выбранные элементы вверх
        /// </summary>
        public void SelectedRowsUp()
        {
            //проверка
            if (this.SelectedRows.Count == this.Rows.Count || this.Rows.Count == 1)
            {
                // Nothing can move when every row is selected or only one row exists.
                return;
            }

            Dictionary<DataGridViewRow, int> rowWithPositionTable = new Dictionary<DataGridViewRow, int>();
            //получаем коллекцию выбранных строк
            DataGridViewRow[] selectedRows = this.GetSelectedRowsWithCorrectPositionOrder();
            //проверка
            if (selectedRows == null || selectedRows.Length == 0)
            {
                return;
            }
            //сначала запоминаем позиции строк
            foreach (DataGridViewRow row in selectedRows)
            {
                // Indexes are recorded before any row is removed, because removal renumbers the
                // rows that remain.
                rowWithPositionTable.Add(row, row.Index);
            }
            //затем временно удаляем их из коллекции
            for (int i = 0; i < selectedRows.Length; i++)
            {
                // All selected rows are removed first, so the insert positions below refer to the
                // grid without them.
                this.Rows.Remove(selectedRows[i]);
            }
            //наконец, вставляем их на требуемую позицию
            for (int i = 0; i < selectedRows.Length; i++)
            {
                DataGridViewRow row = selectedRows[i];
                // The target is one place up, but the i-th selected row may not go above position
                // i, so a block already at the top stays put. Example: rows A B C D with A and C
                // selected: A goes to max(-1,0)=0 and C to max(1,1)=1, giving A C B D.
                int newPos = rowWithPositionTable[row] - 1;
                newPos = Math.Max(newPos, i);
                // Rows are inserted in ascending order, so each insert lands after the ones
                // already placed.
                this._MoveRow(row, newPos);
            }

            //в строках, которые были выбраны до поднятия вверх, возвращаем выбор строк
            foreach (DataGridViewRow row in this.Rows)
            {
                // Removing and reinserting rows disturbs the selection, so exactly the originally
                // selected rows are reselected.
                if (rowWithPositionTable.ContainsKey(row))
                {
                    row.Selected = true;
                }
                else
                {
                    row.Selected = false;
                }
            }
        }

        /// <summary>
        /// Перемещает выбранные элементы вниз
        /// </summary>
        public void SelectedRowsDown()
        {
            //проверка
            if (this.SelectedRows.Count == this.Rows.Count || this.Rows.Count == 1)
            {
                return;
            }

            Dictionary<DataGridViewRow, int> rowWithPositionTable = new Dictionary<DataGridViewRow, int>();

            //получаем коллекцию выбранных строк
            DataGridViewRow[] selectedRows = this.GetSelectedRowsWithCorrectPositionOrder();
            if (selectedRows == null || selectedRows.Length == 0)
            {
                return;
            }
            //сначала запоминаем позиции строк
            foreach (DataGridViewRow row in selectedRows)
            {
                rowWithPositionTable.Add(row, row.Index);
            }
            //количество строк
            int rowCount = this.Rows.Count;
            //заключительная процедура - перемещение строк (обратный цикл)
            for (int i = selectedRows.Length - 1; i >= 0; i--)
            {
                // Rows are moved from the lowest selected one upwards without removing them first,
                // so a move never shifts a selected row that is still waiting to move.
                DataGridViewRow row = selectedRows[i];
                int newPos = rowWithPositionTable[row] + 1;
                // The j-th selected row counted from the bottom (j = n - i) may go no lower than
                // rowCount - j. Example: with 4 rows and C, D selected, D stays at min(4,3)=3 and
                // C at min(3,2)=2, so nothing moves; with only B selected, B goes to min(2,3)=2.
                newPos = Math.Min(newPos, rowCount - (selectedRows.Length - i));
                this._MoveRow(row, newPos);
            }

            //возврщаем обратно в выбор строки, которые были в выбранном состоянии до опускания их вниз
            foreach (DataGridViewRow row in this.Rows)
            {
                // Reselects exactly the rows that were selected before the move.
                if (rowWithPositionTable.ContainsKey(row))
                {
                    row.Selected = true;
                }
                else
                {
                    row.Selected = false;
                }
            }
        }

        /// <summary>
        /// Получает выбранные (премечартые мышкой строки), упорядоченные согласно
        /// их позиции на данный момент
        /// </summary>
        private DataGridViewRow[] GetSelectedRowsWithCorrectPositionOrder()
        {
            //строк не выбрано - возвращаем только null
            if (this.SelectedRows.Count <= 0)
            {
                // Returns null, not an empty array, when nothing is selected; callers check for
                // both.
                return null;
            }

            DataGridViewRow[] selectedRows = new DataGridViewRow[this.SelectedRows.Count];
            this.SelectedRows.CopyTo(selectedRows, 0);

            List<DataGridViewRow> correctRows = new List<DataGridViewRow>();
            int rowIndex = -1;
            for (int i = 0; i < selectedRows.Length; i++)
            {
                // Each pass picks the smallest index greater than the previous one, starting from
                // -1, so correctRows ends up in ascending index order. The work grows with the
                // square of the selection size.
                rowIndex = this.GetIndexOfRowWhichIsGreaterThanInboundValueButLessThanOtherRowIndexes(rowIndex, selectedRows, false);
                if (rowIndex < 0)
                {
                    // A negative result is treated as an inconsistent SelectedRows collection.
                    throw new Exception("SelectedRows collection");
                }
                foreach (DataGridViewRow selectedRow in selectedRows)
                {
                    // Indexes are unique within the grid, so the first match is the only one.
                    if (selectedRow.Index == rowIndex)
                    {
                        correctRows.Add(selectedRow);
                        break;
                    }
                }
            }
            return correctRows.ToArray();
        }

        /// <summary>
        /// Поиск индекса строки, которая больше определённого значения, но меньше
        /// индексов других строк
        /// </summary>
        /// <param name="rowIndex">Определённое значение</param>
        /// <param name="rowsCollection">Коллекция строк</param>
        /// <param name="retSameIndex">Вернуть совпавший индекс?</param>
        /// <returns>Значение строки. -1 - не нашлось подходящая строка</returns>
        private int GetIndexOfRowWhichIsGreaterThanInboundValueButLessThanOtherRowIndexes(int rowIndex, DataGridViewRow[] rowsCollection, bool retSameIndex)
        {
            if (rowsCollection.Length == 0)
            {
                return -1;
            }
            int index = -1;
            foreach (DataGridViewRow row in rowsCollection)
            {
                int index2 = row.Index;
                // Rows below rowIndex are skipped. A row equal to rowIndex aborts the search with
                // -1 only when retSameIndex is true; otherwise it is ignored.
                if (index2 >= rowIndex)
                {
                    if (index2 == rowIndex & retSameIndex)
                    {
                        index = -1;
                        break;
                    }
                    if (index2 != rowIndex)
                    {
                        if (index < 0)
                        {
                            index = index2;
                        }
                        else
                        {
                            // Keeps the smallest index strictly greater than rowIndex.
                            index = Math.Min(index2, index);
                        }
                    }
                }
            }
            // When no larger index exists, the input value itself is returned. Example: with
            // indexes {0, 2, 3}, rowIndex 2 gives 3 and rowIndex 3 also gives 3.
            index = index < 0 ? rowIndex : index;
            return index;
        }

        /// <summary>
        /// Перемещает строку в новую позицию
        /// </summary>
        /// <param name="row">Строка</param>
        /// <param name="newPos">Новая позиция</param>
        private void _MoveRow(DataGridViewRow row, int newPos)
        {
            // A row already at its target is left alone, so SelectedRowsDown does not touch rows
            // that cannot move.
            if (row == null || row.Index == newPos)
            {
                return;
            }
            // Rows that SelectedRowsUp has already removed are not removed again.
            if (this.Rows.Contains(row))
            {
                this.Rows.Remove(row);
            }
            // The target is clamped to 0..MaxAttributesCount - 1 before the insert.
            newPos = Math.Min(newPos, this._MaxAttributesCount - 1);
            newPos = Math.Max(newPos, 0);
            this.Rows.Insert(newPos, row);
        }

        /// <summary>
        /// Метод проверяет, может ли пользователь поднять выбранные строки вверх
        /// (проверка получается достоверной, если, оставаясь в сетке, пользователь
        /// выделит при помощи мышки все строки)
        /// </summary>
        /// <remarks>Становится невалидным, если используемые AttributesListGridView.SelectedRows
        /// не разрешены к просмотру</remarks>
        public bool CanSelectionUp
        {
            get
            {
                //проверка
                if (this.SelectedRows.Count == 0 || this.SelectedRows.Count == this._MaxAttributesCount)
                {
                    // No selection, or as many selected rows as MaxAttributesCount, reports false
                    // without further checks.
                    return false;
                }

                Dictionary<DataGridViewRow, int> rowWithPositionTable = new Dictionary<DataGridViewRow, int>();

                //получаем коллекцию выбранных строк
                DataGridViewRow[] selectedRows = this.GetSelectedRowsWithCorrectPositionOrder();
                if (selectedRows == null || selectedRows.Length == 0)
                {
                    return false;
                }
                //сначала запоминаем позиции строк
                foreach (DataGridViewRow row in selectedRows)
                {
                    rowWithPositionTable.Add(row, row.Index);
                }
                //производим проверку - можно ли поднимать строки вверх?
                for (int i = 0; i < selectedRows.Length; i++)
                {
                    DataGridViewRow row = selectedRows[i];
                    // Uses the same target rule as SelectedRowsUp, computed without moving
                    // anything; any selected row whose target differs from its index means a move
                    // would happen.
                    int newPos = rowWithPositionTable[row] - 1;
                    newPos = Math.Max(newPos, i);

                    // Nothing has moved, so row.Index still equals the recorded position.
                    if (row.Index != newPos)
                    {
                        return true;
                    }
                }
                
                return false;
            }
        }

        /// <summary>
        /// Метод проверяет, может ли пользователь опустить выбранные строки вниз
        /// (проверка получается достоверной, если, оставаясь в сетке, пользователь
        /// выделит при помощи мышки все строки)
        /// </summary>
        /// <remarks>Становится невалидным, если используемые AttributesListGridView.SelectedRows
        /// не разрешены к просмотру</remarks>
        public bool CanSelectionDown
        {
            get
            {
                //проверка
                if (this.SelectedRows.Count == 0 || this.SelectedRows.Count == this._MaxAttributesCount)
                {
                    return false;
                }

                Dictionary<DataGridViewRow, int> rowWithPositionTable = new Dictionary<DataGridViewRow, int>();

                //получаем коллекцию выбранных строк
                DataGridViewRow[] selectedRows = this.GetSelectedRowsWithCorrectPositionOrder();
                if (selectedRows == null || selectedRows.Length == 0)
                {
                    return false;
                }
                //сначала запоминаем позиции строк
                foreach (DataGridViewRow row in selectedRows)
                {
                    rowWithPositionTable.Add(row, row.Index);
                }
                //количество строк
                int rowCount = this.Rows.Count;
                //производим проверку - можно ли опускать строки вниз?
                for (int i = selectedRows.Length - 1; i >= 0; i--)
                {
                    DataGridViewRow row = selectedRows[i];
                    // Uses the same bound as SelectedRowsDown: the j-th selected row from the
                    // bottom stays at or above rowCount - j.
                    int newPos = rowWithPositionTable[row] + 1;
                    newPos = Math.Min(newPos, rowCount - (selectedRows.Length - i));
                    if (row.Index != newPos)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Освобождение всех используемых ресурсов.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Метод InitializeComponent требуется для поддержки конструктора
        /// Не изменяйте содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion System.Components.Designer generated code
    }
}
