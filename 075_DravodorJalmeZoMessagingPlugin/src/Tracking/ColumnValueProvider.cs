/*
 * Decorates the grid's existing column value provider so the recipient tracking grid can show
 * delivery and read status in two computed columns. Every event and query is forwarded unchanged
 * to BaseProvider, except QueryCellValue, which intercepts columns 2 and 3 and builds their text
 * from tracking properties of the row object through TrackingHelper. TrackingControl installs it
 * by wrapping the provider its ObjectContainerControl already had, so all other columns keep their
 * usual behaviour.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Object = System.Object;

namespace Dravodor.JalmeZo.Messaging.Plugin.Tracking
{
    class ColumnValueProvider : IColumnValueProvider
    {
        /// <summary>
        /// Grid column positions of the delivery and read columns. They hold only while
        /// TrackingControl adds the category and display-name columns first, real or as hidden
        /// placeholders, then delivery, then read.
        /// </summary>
        private const Int32 _ColumnIndexDeliveryTime = 2;
        private const Int32 _ColumnIndexReadTime = 3;

        /// <summary>
        /// baseProvider must be non-null, because every member dereferences it.
        /// </summary>
        public ColumnValueProvider(IColumnValueProvider baseProvider)
        {
            BaseProvider = baseProvider;
        }

        public IColumnValueProvider BaseProvider { get; private set; }

        /// <summary>
        /// Plain pass-through, like the other event members below; only QueryCellValue adds
        /// behaviour.
        /// </summary>
        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            BaseProvider.EditingControlShowing(e);
        }

        public void CacheData(Int32 firstRow, Int32 lastRow, IObjectHolder[] cachedObjects)
        {
            BaseProvider.CacheData(firstRow, lastRow, cachedObjects);
        }

        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            BaseProvider.CellContentClick(rowObject, columnFieldSettings, e);
        }

        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            BaseProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }

        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            BaseProvider.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            BaseProvider.CellParsing(rowObject, columnFieldSettings, e);
        }

        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            BaseProvider.CellEndEdit(rowObject, columnFieldSettings, e);
        }

        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            BaseProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
        }

        /// <summary>
        /// Chooses by e.ColumnIndex alone, not by columnFieldSettings. Index 2 gets the delivery
        /// status tag and delivery time tag, index 3 gets the read status and read time tags, and
        /// any other index, such as 0 or 1, falls through to the base provider's value.
        /// </summary>
        public Object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == _ColumnIndexDeliveryTime)
            {
                return TrackingHelper.FormatStringDateString(rowObject, ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_DELIVERY, ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_DELIVERY);
            }
            if (e.ColumnIndex == _ColumnIndexReadTime)
            {
                return TrackingHelper.FormatStringDateString(rowObject, ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_READ, ApplicationServer.Messaging.Schema.Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_READ);
            }
            return BaseProvider.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            BaseProvider.CellClick(rowObject, columnFieldSettings, e);
        }

        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
            BaseProvider.CellMouseMove(rowObject, columnFieldSettings, e);
        }

        public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
            BaseProvider.MouseMove(dataGridView, e);
        }
    }
}
