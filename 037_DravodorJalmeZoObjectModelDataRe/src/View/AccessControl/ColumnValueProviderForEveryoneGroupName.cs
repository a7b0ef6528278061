/*
 * Makes the access-control grid show a fixed resource string as the display name of the Everyone
 * group, and otherwise behaves exactly like the provider it wraps. It is a decorator: every
 * IColumnValueProvider member passes its arguments unchanged to _DefaultColumnValueProvider. The
 * one exception is QueryCellValue, which answers a single cell itself and sends every other cell
 * to the wrapped provider. The class keeps no state besides that reference, so the order in which
 * the grid calls its members does not matter here.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
    internal class ColumnValueProviderForEveryoneGroupName : IColumnValueProvider
    {
        /// <summary>
        /// Default <see cref="IColumnValueProvider"/>
        /// </summary>
        private IColumnValueProvider _DefaultColumnValueProvider;

        /// <summary>
        /// <see cref="ColumnValueProviderForEveryoneGroupName"/>
        /// </summary>
        /// <param name="defaultColumnValueProvider"></param>
        public ColumnValueProviderForEveryoneGroupName(IColumnValueProvider defaultColumnValueProvider)
        {
            // The wrapped provider must be non-null, because every member dereferences it without
            // a check.
            _DefaultColumnValueProvider = defaultColumnValueProvider;
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="EditingControlShowing"]/IColumnValueProvider/*' />
        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            _DefaultColumnValueProvider.EditingControlShowing(e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CacheData"]/IColumnValueProvider/*' />
        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            // Row caching is left entirely to the wrapped provider. This class holds no row data,
            // so its override in QueryCellValue needs no cache of its own.
            _DefaultColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellContentClick"]/IColumnValueProvider/*' />
        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _DefaultColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellContentDoubleClick"]/IColumnValueProvider/*' />
        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _DefaultColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellValueCommited"]/IColumnValueProvider/*' />
        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            // Commits are forwarded unchanged. This includes the Everyone row's display-name cell,
            // whose shown text comes from the resource and not from the wrapped provider.
            _DefaultColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellParsing"]/IColumnValueProvider/*' />
        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            // Parsing stays with the wrapped provider, so any typed value is parsed as it would be
            // for any other row.
            _DefaultColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellEndEdit"]/IColumnValueProvider/*' />
        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _DefaultColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellBeginEdit"]/IColumnValueProvider/*' />
        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            _DefaultColumnValueProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
        }

        /// <summary>
        /// <see cref="IColumnValueProvider.QueryCellValue"/>
        /// </summary>
        /// <param name="rowObject"></param>
        /// <param name="columnFieldSettings"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            // The null checks protect the Id and Attribute dereferences below. If rowObject or
            // columnFieldSettings is null, control falls through to the wrapped provider with the
            // same null arguments.
            if ((rowObject != null) &&
                (columnFieldSettings != null) &&
                (rowObject.Id.IsEquals(Objects.ActorsDictionaryOID)))
            {
                // Only the DisplayName column of that one row is replaced. For example, a row with
                // Id equal to ActorsDictionaryOID in a column with another tag goes to the wrapped
                // provider. So does any other row in the DisplayName column.
                if (columnFieldSettings.Attribute.Tag.IsEquals(PropertyTags.DisplayName))
                {
                    // The stored display name of this object is never read. The resource text is
                    // returned instead.
                    return Resource.EveryoneGroupName;
                }
            }
            // Every cell not matched above, and every call with a null argument, gets the wrapped
            // provider's value.
            return _DefaultColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellClick"]/IColumnValueProvider/*' />
        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            // Clicks on the overridden cell are handled like any other cell.
            _DefaultColumnValueProvider.CellClick(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="CellMouseMove"]/IColumnValueProvider/*' />
        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
            _DefaultColumnValueProvider.CellMouseMove(rowObject, columnFieldSettings, e);
        }

        /// <include file="CodeDoc/ColumnValueProvider.xml" path='doc/members/member[@name="MouseMove"]/IColumnValueProvider/*' />
        public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
            // Grid-level mouse moves carry no row and are always forwarded.
            _DefaultColumnValueProvider.MouseMove(dataGridView, e);
        }
    }
}
