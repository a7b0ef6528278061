/*
 * Supplies cell values for a grid of field objects whose first column is a checkbox showing
 * whether each field is checked; every other column and event goes to the container's default
 * provider. Checked field OIDs live in a dictionary used as a set. That set is compared against an
 * initial snapshot to report Dirty and to compute added and removed unique names, and
 * SaveCompleted makes the current set the new snapshot. Toggling comes from clicking the first
 * column or pressing space elsewhere, is ignored unless AllowModification is true, and ends with a
 * repaint and OnFieldsChanged. A separate pair of methods finds and sets the field whose unique
 * name is "Attached files".
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.TemplateLibrary;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{

    /// <summary>
    /// Провадер значений ячеек таблицы для представления только полей объекта.
    /// </summary>
    public class FieldsColumnValueProvider : IColumnValueProvider
    {

        #region Fields

        /// <summary>
        /// The container's default provider, which receives every call this class does not handle
        /// itself.
        /// </summary>
        IColumnValueProvider _ColumnValueProvider;

        ObjectContainerControl _ObjectContainerControl;

        /// <summary>
        /// Keys are the checked field OIDs, compared with the OID comparer. Values are always null,
        /// so only whether a key is present matters.
        /// </summary>
        Dictionary<OID, object> _CheckedFields = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
        /// <summary>
        /// Snapshot of the checked fields at load or at the last save, starting empty. Dirty and
        /// GetFieldsDiff compare against it.
        /// </summary>
        OID[] _InitialCheckedFields = new OID[] { };

        #endregion

        #region Events

        /// <summary>
        /// Raised after a toggle repaint, and after SetAttachFilesChecked actually changes the set.
        /// </summary>
        public event EventHandler OnFieldsChanged;

        #endregion

        #region Functions

        /// <summary>
        /// Проверяет были ли добавлены поля. Выбрасывает результат как массив уникальных имен.
        /// </summary>
        /// <returns>Массив уникальных имен полей.</returns>
        public string[] GetFieldsDiff(IJalmeZoSession session, out string[] fieldsToRemove)
        {
            // Both outputs stay null when their difference is empty, so callers must handle null
            // rather than an empty array.
            fieldsToRemove = null;
            string[] fieldsUnames = null;
            // The difference taken with the initial snapshot first feeds fieldsToRemove, and the
            // one taken with the current set first feeds the return value. The variable names do
            // not match that use, so go by where each result ends up.
            OID[] fieldsToCheck = Sets.Subtract(_InitialCheckedFields, CheckedFields, OIDConverter.EqualityComparer.Instance);
            OID[] uncheckedFields = Sets.Subtract(CheckedFields, _InitialCheckedFields, OIDConverter.EqualityComparer.Instance);
            if (fieldsToCheck != null && fieldsToCheck.Length != 0)
            {
                fieldsToRemove = _GetFieldsUniqueNames(session, fieldsToCheck);
            }
            if (uncheckedFields != null && uncheckedFields.Length != 0)
            {
                fieldsUnames = _GetFieldsUniqueNames(session, uncheckedFields);
            }
            return fieldsUnames;
        }

        private string[] _GetFieldsUniqueNames(IJalmeZoSession session, OID[] fields)
        {
            List<string> fieldsUniqueNames = new List<string>();
            // Only one tag is requested, so each row holds a single value at index 0. Rows are
            // read in the order of fields.
            IPropertyValueHolder[][] propertyValues = session.GetObjectsProperties(fields, new TPropertyTag[] { PropertyTags.UniqueName });
            for (int i = 0; i < propertyValues.Length; i++)
            {
                // Fields with no row or no unique name are skipped, so the result can be shorter
                // than the input.
                if (propertyValues[i] != null && propertyValues[i][0].Exists)
                {
                    fieldsUniqueNames.Add(propertyValues[i][0].Property.GetwstrVal());
                }
            }
            return fieldsUniqueNames.ToArray();
        }

        /// <summary>
        /// Помечает, если приходили новые значения - как будто данные были только что считаны.
        /// </summary>
        public void SaveCompleted()
        {
            // After this, Dirty stays false until the checked set changes again.
            _InitialCheckedFields = CheckedFields;
        }

        #endregion

        #region Properties

        public OID[] CheckedFields
        {
            get
            {
                // Returns the dictionary keys as an array. Their order follows the dictionary and
                // carries no meaning.
                return Sets.GetKeyArray(_CheckedFields);
            }
            set
            {
                // Setting replaces the whole set, and null leaves it empty.
                _Clear();
                if (value == null)
                    return;

                Sets.FillDictionary(_CheckedFields as IDictionary<OID, object>, value);
            }
        }

        public OID[] InitialCheckedFields
        {
            get { return _InitialCheckedFields; }
            set { _InitialCheckedFields = value; }
        }

        /// <summary>
        /// Рассчитывает нуждается ли форма в сохранении.
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Example: with initial {A, B} and current {A, C}, both counts are 2, so the loop
                // runs, finds B missing and returns true. Order does not matter.
                if (_CheckedFields.Count != InitialCheckedFields.Length)
                    return true;

                for (int i = 0; i < InitialCheckedFields.Length; i++)
                {
                    if (!_CheckedFields.ContainsKey(InitialCheckedFields[i]))
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Выполняет полную очистку объектов, хранящихся в списке.
        /// </summary>
        private void _Clear()
        {
            _CheckedFields.Clear();
        }

        #endregion

        #region ctor

        /// <summary>
        /// The container's DefaultColumnValueProvider is captured once here, and every non-checkbox
        /// call is later forwarded to it.
        /// </summary>
        public FieldsColumnValueProvider(ObjectContainerControl objectContainerControl)
        {
            _ColumnValueProvider = objectContainerControl.DefaultColumnValueProvider;
            _ObjectContainerControl = objectContainerControl;
            // The grid's key presses are routed here so that space can toggle the selected rows.
            _ObjectContainerControl.DataGridView.KeyPress += DataGridView_KeyPress;
        }

        #endregion

        #region myEvents

        private void DataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Space on a cell outside the checkbox column toggles every selected row at once. It
            // is marked handled so the grid does not process it further. In column 0 the key is
            // left to the grid.
            if (e.KeyChar == ' ' && _ObjectContainerControl.DataGridView.CurrentCell != null && _ObjectContainerControl.DataGridView.CurrentCell.ColumnIndex != 0)
            {
                e.Handled = true;
                _SelectFieldsItems(SelectionProviderHelper.GetSelectedOIDs(_ObjectContainerControl.Selection).ToArray());
            }
        }

        #endregion

        #region FieldsHelper

        /// <summary>
        /// Отмечает\снимает флажок выбора поля и вызывает обновление таблицы.
        /// </summary>
        /// <param name="fieldsIDs">Объекты с указанием состояния.</param>
        private void _SelectFieldsItems(params OID[] fieldsIDs)
        {
            // Null input, or modification being disallowed, leaves both the set and the display
            // untouched.
            if (fieldsIDs == null)
                return;
            if (!this.AllowModification)
                return;

            // The toggle runs on the calling UI thread, so the dictionary is only touched there;
            // the grid is repainted afterwards.
            WaitCallback toggle =
            (a) =>
            {
                bool selectChange = false;
                foreach (OID currFieldID in fieldsIDs)
                {
                    // Remove returns false for an absent OID, which is then added, so each listed
                    // field flips state. An OID listed twice flips back to where it started.
                    if (!_CheckedFields.Remove(currFieldID))
                    {
                        _CheckedFields[currFieldID] = null;
                    }
                    selectChange = true;
                }

                // An empty array makes no change, so nothing is repainted and no event fires.
                if (!selectChange)
                    return;

                this.CheckedFields = Sets.GetKeyArray(_CheckedFields);
                _DoInvalidateDataGridView();
            };
            toggle(null);
        }

        private void _DoInvalidateDataGridView()
        {
            // When called off the control's thread, it re-enters itself on that thread, so the
            // repaint and the event always run on the UI thread.
            if (_ObjectContainerControl.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(_ObjectContainerControl, () => _DoInvalidateDataGridView());
                return;
            }

            // Invalidate marks the grid for repaint and Update paints it at once, so the checkbox
            // column shows the new state before OnFieldsChanged listeners run.
            this._ObjectContainerControl.DataGridView.Invalidate();
            this._ObjectContainerControl.DataGridView.Update();
            _FireOnFieldsChanged();
        }

        #endregion


        #region Nonactive Form Helper

        /// <summary>
        /// Можно ли изменять отметки полей.
        /// </summary>
        public bool AllowModification { get; set; }


        #endregion //Nonactive Form Helper

        #region virtual functions

        private void _FireOnFieldsChanged()
        {
            if (OnFieldsChanged != null)
                OnFieldsChanged(this, EventArgs.Empty);
        }
        #endregion

        #region IContentValueProvider

        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            // Column 0 is the checkbox. A checked field shows Checked, or Indeterminate when
            // modification is off, and an unchecked field always shows Unchecked.
            if (e.ColumnIndex == 0)
            {
                var res = CheckState.Checked;
                if (!AllowModification)
                    res = CheckState.Indeterminate;
                if (_CheckedFields.ContainsKey(rowObject.Id))
                    return res;
                return CheckState.Unchecked;
            }
            return _ColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            // A click in the checkbox column toggles only that row and is not passed to the
            // default provider.
            if (e.ColumnIndex == 0)
            {
                _SelectFieldsItems(rowObject.Id);
                return;
            }
            _ColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
        }

        #endregion

        #region Attached files field

        /// <summary>
        /// True when any checked field has the unique name "Attached files". A null or empty set
        /// returns false without querying the session.
        /// </summary>
        public bool AttachFilesFieldChecked(IJalmeZoSession sess)
        {
            bool attachFilesFieldChecked = false;
            OID[] checkedFields = this.CheckedFields;
            if ((checkedFields == null) || (checkedFields.Length == 0))
                return attachFilesFieldChecked;
            OID attachFieldID = this._GetAttachFieldID(sess, checkedFields);

            attachFilesFieldChecked = !attachFieldID.IsEmptyOrUnspecified();

            return attachFilesFieldChecked;
        }

        private OID _GetAttachFieldID(IJalmeZoSession sess, OID[] fields)
        {
            OID resAttachFieldID = OIDConverter.Unspecified;
            IPropertyValueHolder[][] fieldsPropertyValues = sess.GetObjectsProperties(fields, new TPropertyTag[] { PropertyTags.UniqueName });
            // Rows are matched to fields by index, so the result depends on the session returning
            // rows in input order. The first match wins, and Unspecified is returned when nothing
            // matches.
            for (int i = 0; i < fieldsPropertyValues.Length; i++)
            {
                if ((fieldsPropertyValues[i] != null) && (fieldsPropertyValues[i][0] != null) && (fieldsPropertyValues[i][0].Exists))
                {
                    string fieldUniqueName = fieldsPropertyValues[i][0].Property.GetwstrVal();
                    if (fieldUniqueName == "Attached files")
                    {
                        resAttachFieldID = fields[i];
                        break;
                    }
                }
            }
            return resAttachFieldID;
        }

        /// <summary>
        /// Looks for the attached-files field among all objects in the container, not just the
        /// checked ones, then adds or removes it. Unlike toggling, this does not check
        /// AllowModification.
        /// </summary>
        public void SetAttachFilesChecked(IJalmeZoSession sess, bool attachFilesFieldChecked)
        {
            IObjectContainer objCont = this._ObjectContainerControl.ObjectContainer;
            if (objCont == null)
                return;
            OID[] allFields = objCont.GetObjectOIDs(0, true);
            if ((allFields == null) || (allFields.Length == 0))
                return;
            OID attachFieldID = this._GetAttachFieldID(sess, allFields);
            if (!attachFieldID.IsEmptyOrUnspecified())
            {
                if (attachFilesFieldChecked)
                {
                    // The event and the refresh happen only when membership actually changes, so
                    // repeated calls with the same flag do nothing.
                    if (!this._CheckedFields.ContainsKey(attachFieldID))
                    {
                        this._CheckedFields[attachFieldID] = null;
                        this._FireOnFieldsChanged();
                        _ObjectContainerControl.Refresh();
                    }
                }
                else
                {
                    if (this._CheckedFields.ContainsKey(attachFieldID))
                    {
                        this._CheckedFields.Remove(attachFieldID);
                        this._FireOnFieldsChanged();
                        _ObjectContainerControl.Refresh();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The remaining members pass straight to the default provider, so only the checkbox column
        /// behaves differently.
        /// </summary>
        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            _ColumnValueProvider.EditingControlShowing(e);
        }

        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            _ColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
        }

        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }

        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            _ColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            _ColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
        }

        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
        }

        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            _ColumnValueProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
        }

        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProvider.CellClick(rowObject, columnFieldSettings, e);
        }

        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
            _ColumnValueProvider.CellMouseMove(rowObject, columnFieldSettings, e);
        }

        public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
            _ColumnValueProvider.MouseMove(dataGridView, e);
        }

    }
}
