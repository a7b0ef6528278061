/*
 * Defines the grid-side contracts of an object container. A column value provider gets
 * DataGridView editing, caching, click, edit and mouse callbacks with the row's object holder and
 * the column's field settings, and an extension adds mouse-down. Per-column settings carry a
 * DataGridViewColumn and are kept in a collection with many Add and Insert overloads, beside a
 * style formatter with a cell border style.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Each cell callback gets the WinForms event args, so a provider can act through them, for
    /// example setting Cancel in CellBeginEdit or setting Value and ParsingApplied in CellParsing.
    /// </summary>
    public interface IColumnValueProvider
    {
        void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e);
        void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects);
        void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e);
        void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e);
        void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings,DataGridViewCellValueEventArgs e);
        void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings,DataGridViewCellParsingEventArgs e);
        void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e);
        void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e);
        /// <summary>
        /// The value is returned as object, and the DataGridViewCellValueEventArgs also passed in
        /// locate the cell by RowIndex and ColumnIndex.
        /// </summary>
        object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings,DataGridViewCellValueEventArgs e);
        void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e);
        void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e);
        /// <summary>
        /// This is the only member that receives the DataGridView itself, and it gets no row object
        /// or field settings.
        /// </summary>
        void MouseMove(DataGridView dataGridView, MouseEventArgs e);
    }

    /// <summary>
    /// A caller holding an IColumnValueProvider must test for IColumnValueProvider2 to reach
    /// CellMouseDown, which gets plain MouseEventArgs rather than a cell event.
    /// </summary>
    public interface IColumnValueProvider2 : IColumnValueProvider
    {
        void CellMouseDown(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, MouseEventArgs e);
    }
    
    /// <summary>
    /// DataGridViewColumnType can be set, but DataGridViewColumn is read-only, so this interface
    /// offers no way to assign the column instance.
    /// </summary>
    public interface IDataGridViewFieldSettings : ISubFieldSettings
    {
        Type DataGridViewColumnType { get; set;}
        DataGridViewColumn DataGridViewColumn { get;}
    }

    public interface IDataGridViewFieldSettingsCollection : IEnumerable<IDataGridViewFieldSettings>
    {
        /// <summary>
        /// The Type parameter takes a column type, like DataGridViewColumnType. A bare null
        /// argument is ambiguous among the single-argument Add overloads and needs a cast to pick
        /// one.
        /// </summary>
        IDataGridViewFieldSettings Add(Type dataGridViewColumnType);
        IDataGridViewFieldSettings Insert(int index, Type dataGridViewColumnType);
        IDataGridViewFieldSettings Add(IAttributeDescriptionHolder attribute,Type dataGridViewColumnType);
        IDataGridViewFieldSettings Add(IAttributeDescriptionHolder attribute);
        IDataGridViewFieldSettings Insert(int index, IAttributeDescriptionHolder attribute, Type dataGridViewColumnType);
        IDataGridViewFieldSettings Insert(int index, IAttributeDescriptionHolder attribute);
        IDataGridViewFieldSettings Add(IDataGridViewFieldSettings baseFieldSettings);
        IDataGridViewFieldSettings Add(IDataGridViewFieldSettings baseFieldSettings, Type dataGridViewColumnType);
        IDataGridViewFieldSettings Insert(int index, IDataGridViewFieldSettings baseFieldSettings);
        IDataGridViewFieldSettings Insert(int index, IDataGridViewFieldSettings baseFieldSettings,Type dataGridViewColumnType);
        IDataGridViewFieldSettings Add(IFieldSettings baseFieldSettings, Type dataGridViewColumnType);
        IDataGridViewFieldSettings Add(IFieldSettings baseFieldSettings);
        IDataGridViewFieldSettings Insert(int index, IFieldSettings baseFieldSettings, Type dataGridViewColumnType);
        IDataGridViewFieldSettings Insert(int index, IFieldSettings baseFieldSettings);

        IDataGridViewFieldSettings this[int index] { get; }
        int IndexOf(IDataGridViewFieldSettings item);
        void RemoveAt(int index);

        int Count { get; }
        void Clear();
        bool Contains(IDataGridViewFieldSettings item);
        bool Remove(IDataGridViewFieldSettings item);
        void CopyTo(IDataGridViewFieldSettings[] array, int arrayIndex);

        void AssignFrom(Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings.IFieldSettingsCollection fieldSettingsCollection);
        void AssignFrom(IDataGridViewFieldSettingsCollection fieldSettingsCollection);

        /// <summary>
        /// Handlers get DataGridViewFieldSettingsCollectionChangedEventArgs naming the settings
        /// concerned and whether they were added, removed or changed.
        /// </summary>
        event DataGridViewFieldSettingsCollectionChangedEventHandler CollectionChanged;
        void ApplySorting();        
    }
    /// <summary>
    /// Интерфейс представляет собой провайдера стилей для столбцов
    /// </summary>
    public interface IDefaultStyleFormatter : IStyleFormatter
    {
        /// <summary>
        /// DataGridViewCellBorderStyle is the WinForms cell border enum, so this property takes the
        /// grid's own border values.
        /// </summary>
        DataGridViewCellBorderStyle CellBorderStyle { get; set;}
    }
}
