/*
 * Wraps another grid column value provider and passes every grid event and call to it unchanged,
 * except cell value queries. For a column with no attribute, QueryCellValue subtracts
 * FirstColumnIndex from the grid column index to pick one of three mail user e-mail address
 * properties, and returns that property's string value for the row. Other columns, and rows that
 * lack the chosen property, fall back to the wrapped provider. The three property tags are
 * resolved through the row's session on the first such query and cached on the instance.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;


namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    public class ColumnValueProvider : IColumnValueProvider
    {
        #region Properties

        /// <summary>
        /// The wrapped provider; the constructor stores it as given, and every member below that is
        /// not handled here forwards to it.
        /// </summary>
        protected IColumnValueProvider _BaseColumnValueProvider;

        /// <summary>
        /// Offset between grid column indexes and the cached tag array. For example, with
        /// FirstColumnIndex 4, grid column 5 reads index 1, the second e-mail address. For
        /// attribute-less columns the difference must fall in 0..2, because it indexes the
        /// three-element tag array directly.
        /// </summary>
        public int FirstColumnIndex { get; set; }

        #endregion

        #region .ctor

        public ColumnValueProvider(IColumnValueProvider baseColumnValueProvider)
        {
            _BaseColumnValueProvider = baseColumnValueProvider;
        }

        #endregion
        #region IColumnValueProvider Members

        /// <summary>
        /// This member and the forwarding members that follow pass their arguments straight to the
        /// wrapped provider, so editing, clicks, parsing and caching behave as in the base grid.
        /// </summary>
        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            _BaseColumnValueProvider.EditingControlShowing(e);
        }

        public void CacheData(int firstRow, int lastRow, Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder[] cachedObjects)
        {
            _BaseColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
        }

        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _BaseColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
        }

        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _BaseColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }

        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            _BaseColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            _BaseColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
        }

        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _BaseColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
        }

        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            _BaseColumnValueProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
        }

        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            // Only columns without a bound attribute are treated as e-mail columns; bound columns
            // go straight to the wrapped provider.
            if (columnFieldSettings.Attribute == null)
            {
                DS.TPropertyTag[] tags = GetTags(rowObject.Session);
                // An empty result from tag resolution gives a blank cell, and the wrapped provider
                // is not asked.
                if (tags == null || tags.Length == 0)
                    return string.Empty;

                // With column index 6 and FirstColumnIndex 4, this picks tags[2], the third e-mail
                // address.
                DS.TPropertyTag tag = tags[e.ColumnIndex - FirstColumnIndex];
                if (PropertyTag.IsEmpty(tag))
                    return string.Empty;
               
                IObjectPropertyHolder property = rowObject[tag];
                // A missing or non-existing property does not return a blank cell here; control
                // falls through to the wrapped provider.
                if (property != null && property.Exists)
                    return property.StringValue;
            }

            return _BaseColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        /// <summary>
        /// Resolves the named properties on the first call and caches them, so later rows reuse the
        /// same array even if they carry another session. The MAPI_CREATE flag asks the store to
        /// create IDs for names that have none yet. Each returned tag then gets its type from the
        /// matching schema property, in the same order as the names array, so indexes 0, 1 and 2
        /// match the first, second and third address.
        /// </summary>
        private DS.TPropertyTag[] GetTags(IJalmeZoSession session)
        {
            if(_Tags == null)
            {
                _Tags = session.MessagingManager.MAPIMessaging.GetIDsFromNames(
                    ApplicationServer.Messaging.GetIDsFromNamesFlags.MAPI_CREATE, new ApplicationServer.Messaging.MAPINameID[]{
                    ApplicationServer.Messaging.Schema.MailUser.NamedProperties.EmailEmailAddress.MAPIName,
                    ApplicationServer.Messaging.Schema.MailUser.NamedProperties.Email2EmailAddress.MAPIName,
                    ApplicationServer.Messaging.Schema.MailUser.NamedProperties.Email3EmailAddress.MAPIName});
                _Tags[0].Type = ApplicationServer.Messaging.Schema.MailUser.NamedProperties.EmailEmailAddress.Type;
                _Tags[1].Type = ApplicationServer.Messaging.Schema.MailUser.NamedProperties.Email2EmailAddress.Type;
                _Tags[2].Type = ApplicationServer.Messaging.Schema.MailUser.NamedProperties.Email3EmailAddress.Type;
            }

            return _Tags;
        }
        /// <summary>
        /// Cached tag array; it stays null until the first query on an attribute-less column.
        /// </summary>
        private DS.TPropertyTag[] _Tags;
        
        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _BaseColumnValueProvider.CellClick(rowObject, columnFieldSettings, e);
        }

        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
            _BaseColumnValueProvider.CellMouseMove(rowObject, columnFieldSettings, e);
        }

        public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
            _BaseColumnValueProvider.MouseMove(dataGridView,e);
        }

        #endregion
    }
}
