/*
 * Wraps another column value provider and passes every grid event through to it unchanged,
 * supplying its own text only for cells whose column settings carry no attribute. For such cells,
 * the column's offset from FirstColumnIndex picks one of three e-mail address property tags, which
 * are resolved from the row's session on first use and then cached. When the column has an
 * attribute, or the row lacks the chosen property, the wrapped provider answers instead.
 */
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using TPropertyTag = DS.TPropertyTag;

namespace Dravodor.JalmeZo.EDMS.Plugins.Korrespondent
{
    public class ColumnValueProvider : IColumnValueProvider
    {
        /// <summary>
        /// Receives every call this class does not answer itself; it is set only by the
        /// constructor, and every member dereferences it, so it must not be null.
        /// </summary>
        protected IColumnValueProvider _BaseColumnValueProvider;
        /// <summary>
        /// Grid column index of the first of the three address columns; QueryCellValue subtracts it
        /// from the cell's column index, so it must be set before any cell is queried.
        /// </summary>
        public int FirstColumnIndex { get; set; }

        /// <summary>
        /// Filled on the first call to GetTags and reused for the whole lifetime of this provider,
        /// even if later rows come from another session.
        /// </summary>
        private TPropertyTag[] _Tags = null;

        public ColumnValueProvider(IColumnValueProvider baseColumnValueProvider)
        {
            this._BaseColumnValueProvider = baseColumnValueProvider;
        }

        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            this._BaseColumnValueProvider.EditingControlShowing(e);
        }
        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            this._BaseColumnValueProvider.CellClick(rowObject, columnFieldSettings, e);
        }
        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
            this._BaseColumnValueProvider.CellMouseMove(rowObject, columnFieldSettings, e);
        }
        public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
            this._BaseColumnValueProvider.MouseMove(dataGridView, e);
        }
        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            this._BaseColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
        }
        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            this._BaseColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
        }
        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            this._BaseColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }
        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            this._BaseColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
        }
        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            this._BaseColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
        }
        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            this._BaseColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
        }
        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            this._BaseColumnValueProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
        }
        /// <summary>
        /// Order of checks: a column with an attribute goes straight to the base provider;
        /// otherwise no tags, or an empty tag, yields an empty string, an existing property yields
        /// its string value, and a missing property falls through to the base provider. Example:
        /// FirstColumnIndex 4 and ColumnIndex 6 select tags[2], the third address. The offset must
        /// lie between 0 and 2.
        /// </summary>
        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            if (columnFieldSettings.Attribute == null)
            {
                TPropertyTag[] tags = this.GetTags(rowObject.Session);
                if (tags == null || tags.Length == 0)
                {
                    return string.Empty;
                }
                TPropertyTag tag = tags[e.ColumnIndex - this.FirstColumnIndex];
                if (PropertyTag.IsEmpty(tag))
                {
                    return string.Empty;
                }
                IObjectPropertyHolder pi = rowObject[tag];
                if (pi != null && pi.Exists)
                {
                    return pi.StringValue;
                }
            }
            return this._BaseColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
        }
        /// <summary>
        /// Maps the three named e-mail address properties to tags in one call, passing MAPI_CREATE,
        /// and then copies each named property's Type into the matching tag. The order of the names
        /// fixes which array slot holds which address, and QueryCellValue relies on that order.
        /// </summary>
        private TPropertyTag[] GetTags(IJalmeZoSession session)
        {
            if (this._Tags == null)
            {
                this._Tags = session.Session.MessagingManager.MAPIMessaging.GetIDsFromNames(
                    GetIDsFromNamesFlags.MAPI_CREATE,
                    MailUser.NamedProperties.EmailEmailAddress.MAPIName,
                    MailUser.NamedProperties.Email2EmailAddress.MAPIName,
                    MailUser.NamedProperties.Email3EmailAddress.MAPIName
                );
                this._Tags[0].Type = MailUser.NamedProperties.EmailEmailAddress.Type;
                this._Tags[1].Type = MailUser.NamedProperties.Email2EmailAddress.Type;
                this._Tags[2].Type = MailUser.NamedProperties.Email3EmailAddress.Type;
            }
            return this._Tags;
        }
    }
}
