/*
 * A grid column provider keeps a per-row check-box selection and reference counts, and flattens
 * document usage records into delimited text. ColumnValueProvider wraps another provider: it
 * answers column 0 from its own selection set and column 2 from a supplied count table, and passes
 * every other column to the wrapped provider. Clicks on column 0 toggle the selection and raise
 * CheckBoxChange. UsageInfo copies a document's id, name, parent and creation time, and
 * UsageReport writes one line per UsageInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.Text;
using OID = DS.OID;
using String = System.String;

namespace Dravodor.JalmeZo.DuplicateFix.Plugin
{
    internal class ColumnValueProvider : IColumnValueProvider
    {
        private IColumnValueProvider _ColumnValueProviderBase;

        /// <summary>
        /// Serves as a set of selected ids: only the keys matter and every value stored is null,
        /// and keys are matched with the OID equality comparer.
        /// </summary>
        internal Dictionary<OID, object> _SelectedItems = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        private Dictionary<OID, UsageInfo> _CountValue = new Dictionary<OID, UsageInfo>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// The count table is stored as given, so it must hold an entry for every row id that
        /// column 2 will show.
        /// </summary>
        public ColumnValueProvider(IColumnValueProvider columnValueProviderBase, Dictionary<OID, UsageInfo> countValue)
        {
            _ColumnValueProviderBase = columnValueProviderBase;
            _CountValue = countValue;
        }

        #region IColumnValueProvider Members

        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
        }

        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
        }

        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            // Only column 0 toggles selection, so clicking the content of any other column does
            // not change the set.
            if (e.ColumnIndex == 0)
            {
                //активируем только чек бос
                _SelectItem(rowObject.Id);
                // The event passes null for the event arguments, so handlers must read the
                // selection from _SelectedItems.
                if (CheckBoxChange != null) CheckBoxChange(this, null);
            }
        }

        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings,
            DataGridViewCellEventArgs e)
        {
        }

        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
        }

        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
        }

        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
        }

        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            // Every in-place edit is cancelled, so the check box changes only through
            // CellContentClick and the grid cannot hold a value of its own.
            e.Cancel = true;
            columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
        }

        /// <summary>
        /// Column 0 reports whether the row id is in the selection set, so the check box shows the
        /// state kept here, not a stored cell value.
        /// </summary>
        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                return _SelectedItems.ContainsKey(rowObject.Id);
            }
            if (e.ColumnIndex == 2)
            {
                // The dictionary indexer throws KeyNotFoundException when the row id has no entry
                // in the count table.
                return _CountValue[rowObject.Id].ReferenceCount;
            }
            // Every column other than 0 and 2 is answered by the wrapped provider.
            return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
        }

        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
        }

        public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
        }

        public event EventHandler CheckBoxChange;

        #endregion

        private void _SelectItem(OID selectionOID)
        {
            // Remove returns false when the id was absent, so one call toggles it: the first click
            // adds the id and a second click removes it.
            if (_SelectedItems.Remove(selectionOID) == false)
            {
                _SelectedItems[selectionOID] = null;
            }
        }

    }

    /// <summary>
    /// Информация о документе
    /// </summary>
    internal class UsageInfo
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public UsageInfo(IObjectHolder document, int referenceCount)
        {
            if (document == null) throw new ArgumentNullException("document");
            this.ID = document.Id;
            this.ReferenceCount = referenceCount;
            // When the display name is missing or does not exist, the id's string form is used as
            // the name, so Name is always filled.
            var name = document[PropertyTags.DisplayName];
            if ((name != null) && name.Exists) this.Name = name.StringValue;
            else this.Name = this.ID.ToStringRepresentation();

            // A document with no parent keeps the Unspecified id rather than null.
            ParentID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (document.Parent != null)
            {
                ParentID = document.Parent.Id;
            }

            var prop = document[PropertyTags.ObjectCreationTime];
            // When the creation time is absent, CreationDate stays at DateTime's default value.
            if ((prop != null) && prop.Exists) this.CreationDate = prop.DateValue;

        }

        /// <summary>
        ///  Имя документа
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Ид документа
        /// </summary>
        public OID ID { get; set; }

        /// <summary>
        /// Дата создания
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Количество использований
        /// </summary>
        public int ReferenceCount { get; set; }

        /// <summary>
        /// Ид родителя
        /// </summary>
        public OID ParentID { get; set; }


        public override string ToString()
        {
            // CreationDate is formatted with the current culture's default date format.
            return String.Format("{0} {1} {2}", Name, ID.ToStringRepresentation(), CreationDate);
        }
    }

    internal class UsageReport
    {
        /// <summary>
        /// Builds the whole text in the constructor, so ResultCSV is complete once the object
        /// exists.
        /// </summary>
        public UsageReport(UsageInfo[] usage, char delimeter)
        {
            if (usage == null) throw new ArgumentNullException("usage");
            // An empty array is rejected as well as null, so a report always has at least one
            // line.
            if (usage.Length == 0) throw new ArgumentException("usage.Length == 0", "usage");
            var bld = new StringBuilder();
            for (int i = 0; i < usage.Length; i++)
            {
                UsageInfo use = usage[i];
                if (use == null)
                {
                    // A null element stops the build with its index in the message, and no partial
                    // text is kept.
                    throw new ArgumentException(String.Format("usage index [{0}] is null", i), "usage");
                }

                // Each record gives name, count, id, creation date and parent id, and each field,
                // the last one included, is followed by the delimiter. For example, with ';' a
                // record named A with 3 uses gives "A;3;id;date;parent;".
                var line = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}",
                    use.Name, delimeter,
                    use.ReferenceCount, delimeter,
                    use.ID.ToStringRepresentation(), delimeter,
                    use.CreationDate, delimeter,
                    use.ParentID.ToStringRepresentation(), delimeter);
                // AppendLine ends each record with the platform newline.
                bld.AppendLine(line);
            }
            ResultCSV = bld.ToString();
        }

        public string ResultCSV { get; private set; }

    }

}
