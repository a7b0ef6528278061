/*
 * Keeps the set of checked field rows behind a check-box first column in an object grid, and
 * passes every other column and grid event through to the control's own default column value
 * provider. Toggles come from a space key press or a click in column 0; each one repaints the grid
 * and raises OnFieldsChanged. A baseline snapshot, InitialCheckedFields, lets callers test Dirty,
 * get the added and removed fields as unique names, and then accept the current set with
 * SaveCompleted. A separate path finds the field whose unique name is "Attached files" and checks
 * or unchecks it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.TemplateLibrary;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.DocumentTypeCustomization
{
    internal class FieldsColumnValueProvider : IColumnValueProvider
    { 
        #region private members
        /// <summary>
        /// Used as a set: only the keys matter, and every stored value is null. Lookups go through
        /// the OID equality comparer passed here.
        /// </summary>
        Dictionary<OID, object> _CheckedFields = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Starts as an empty array rather than null, so Dirty and GetFieldsDiff work before any
        /// baseline has been assigned.
        /// </summary>
        OID[] _InitialCheckedFields = new OID[0];
        IColumnValueProvider _ColumnValueProvider;
        ObjectContainerControl _ObjectContainerControl;
        /// <summary>
        /// The default provider is read once here, so later changes to the control's
        /// DefaultColumnValueProvider don't reach this wrapper.
        /// </summary>
        public FieldsColumnValueProvider(ObjectContainerControl objectContainerControl)
        {
            _ColumnValueProvider = objectContainerControl.DefaultColumnValueProvider;
            _ObjectContainerControl = objectContainerControl;
            _ObjectContainerControl.DataGridView.KeyPress += new KeyPressEventHandler(DataGridView_KeyPress);
        }
        void DataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only a space typed while a cell outside column 0 is current toggles rows; anything
            // else is left to the grid.
            if (e.KeyChar != ' ' ||
                _ObjectContainerControl.DataGridView.CurrentCell == null ||
                _ObjectContainerControl.DataGridView.CurrentCell.ColumnIndex == 0)
                return;
            e.Handled = true;

            // Every selected row is toggled on its own, not set to one common state. With A
            // checked and B unchecked, both selected, one space press leaves only B checked.
            _SelectFieldsItems(SelectionProviderHelper.GetSelectedOIDs(_ObjectContainerControl.Selection).ToArray());
        }
        void _SelectFieldsItems(params OID[] fieldsIDs)
        {
            if (fieldsIDs == null)
                return;
            // AllowModification defaults to false, so nothing toggles until the owner sets it to
            // true.
            if (!AllowModification)
                return;

            // The toggling runs on the calling UI thread, so the dictionary is only touched there;
            // the grid is repainted afterwards.
            WaitCallback toggle = param =>
            {
                bool modified = false;
                foreach (var fieldID in fieldsIDs)
                {
                    // Remove returns false when the key was absent, and then the field is added
                    // instead; one call toggles either way.
                    if (!_CheckedFields.Remove(fieldID))
                        _CheckedFields[fieldID] = null;
                    modified = true;
                }
                // True only for an empty array, which skips the repaint and the event.
                if (!modified)
                    return;
                CheckedFields = _CheckedFields.GetKeyArray();
                _DoInvalidateDataGridView();
            };
            toggle(null);
        }
        void _DoInvalidateDataGridView()
        {
            // When reached off the control's thread, it calls itself again on that thread
            // before touching the grid. On this path OnFieldsChanged therefore fires on the UI
            // thread.
            if (_ObjectContainerControl.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(_ObjectContainerControl, () =>
                {
                    _DoInvalidateDataGridView();
                });
                return;
            }

            // Invalidate only marks the grid; Update repaints it at once, so QueryCellValue has
            // shown the new check states before listeners hear of the change.
            _ObjectContainerControl.DataGridView.Invalidate();
            _ObjectContainerControl.DataGridView.Update();
            _FireOnFieldsChanged();
        }

        event EventHandler _OnFieldsChanged;
        public event EventHandler OnFieldsChanged { add { _OnFieldsChanged += value; } remove { _OnFieldsChanged -= value; } }
        void _FireOnFieldsChanged()
        {
            if (_OnFieldsChanged != null)
                _OnFieldsChanged(this, EventArgs.Empty);
        }
        #endregion

        #region IColumnValueProvider
        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            // Column 0 is answered here from the set alone; every other column goes to the wrapped
            // provider.
            if (e.ColumnIndex == 0)
            {
                var resul = CheckState.Checked;
                // While modification is off, checked rows show as Indeterminate instead of
                // Checked; unchecked rows still show Unchecked.
                if (!AllowModification)
                    resul = CheckState.Indeterminate;
                return _CheckedFields.ContainsKey(rowObject.Id) ? resul : CheckState.Unchecked;
            }
            return _ColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                // A click in the check column toggles just that row, under the same
                // AllowModification gate as the space key.
                _SelectFieldsItems(new OID[] { rowObject.Id });
            }
            else
                _ColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
        }

        public bool AllowModification { get; set; }
        #endregion

        #region public interface
        /// <summary>
        /// Compares the current set with the baseline, running Sets.Subtract in both directions.
        /// For baseline {A,B} and current {B,C}, fieldsToRemove gets A's unique name and the return
        /// value gets C's. Either result stays null when its side is empty.
        /// </summary>
        public string[] GetFieldsDiff(IJalmeZoSession session, out string[] fieldsToRemove)
        {
            fieldsToRemove = null;
            string[] fieldsToSave = null;

            OID[] fieldsToR = Sets.Subtract(_InitialCheckedFields, CheckedFields);
            OID[] fieldsToA = Sets.Subtract(CheckedFields, _InitialCheckedFields);

            if (fieldsToR != null && fieldsToR.Length > 0) 
            {
                fieldsToRemove = _GetFieldsUniqueNames(session, fieldsToR);
            }
            if (fieldsToA != null && fieldsToA.Length > 0)
            {
                fieldsToSave = _GetFieldsUniqueNames(session, fieldsToA);
            }

            return fieldsToSave;
        }
        private string[] _GetFieldsUniqueNames(IJalmeZoSession session, DS.OID[] fields)
        {
            var resul = new List<String>();

            // One property tag is requested, so each row of the result has the UniqueName value at
            // index 0.
            var resuls = session.GetObjectsProperties(fields,
                                                      new DS.TPropertyTag[]{
                                                          Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName});
            for (int i = 0; i < resuls.Length; i++)
            {
                // Fields with no result or no existing UniqueName are skipped, so the returned
                // array can be shorter than the input and no longer lines up with it by index.
                if (resuls[i] != null && resuls[i][0].Exists)
                {
                    resul.Add(resuls[i][0].Property.GetwstrVal());
                }
            }

            return resul.ToArray();
        }
        public void SaveCompleted()
        {
            // Accepts the current set as the new baseline, after which Dirty is false until the
            // next toggle.
            _InitialCheckedFields = CheckedFields;
        }
        public DS.OID[] CheckedFields 
        {
            get
            {
                return _CheckedFields.GetKeyArray();
            }
            set
            {
                // Assigning replaces the set rather than merging with it, and null leaves it
                // empty.
                _Clear();
                if (value == null)
                    return;
                _CheckedFields.FillDictionary(value);
            } 
        }
        public DS.OID[] InitialCheckedFields 
        {
            get
            {
                return _InitialCheckedFields;
            }
            set
            { 
                _InitialCheckedFields = value; 
            }
        }
       
        public bool Dirty
        {
            get
            {
                // A different size settles it at once. Otherwise, if every baseline entry is still
                // checked, the sets match, assuming the baseline holds no duplicates. For baseline
                // {A,B} and current {A,C}, the counts match but B is missing, so the result is
                // true.
                if (_CheckedFields.Count != InitialCheckedFields.Length)
                    return true;
                for (int i = 0; i < InitialCheckedFields.Length; i++)
                {
                    if (!_CheckedFields.ContainsKey(InitialCheckedFields[i]))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        void _Clear()
        {
            _CheckedFields.Clear();
        }
        #endregion
        #region Attach Files Field handling
        public bool AttachFilesFieldChecked(IJalmeZoSession sess)
        {
            bool attachFilesFieldChecked = false;
            OID[] fields = CheckedFields;
            // With nothing checked, no server query is made.
            if (fields == null || fields.Length == 0)
                return attachFilesFieldChecked;
            
            // The lookup runs only over checked fields, so a result that isn't Unspecified means
            // the attach field is among them.
            OID attachFieldID = _GetAttachFieldID(sess, fields);
            attachFilesFieldChecked = !attachFieldID.IsEmptyOrUnspecified();

            return attachFilesFieldChecked;
        }

        private DS.OID _GetAttachFieldID(IJalmeZoSession sess, OID[] fields)
        {
            OID attFieldID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            var resuls = sess.GetObjectsProperties(fields,
                                                      new DS.TPropertyTag[]{
                                                          Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName});
            // The code relies on the results coming back in the same order as fields, since a
            // match is mapped back through fields[i].
            for (int i = 0; i < resuls.Length; i++)
            {
                if (resuls[i] != null && resuls[i][0] != null && resuls[i][0].Exists)
                {
                    string value = resuls[i][0].Property.GetwstrVal();
                    // An exact, case-sensitive match; the first hit wins, and Unspecified is
                    // returned when nothing matches.
                    if (value == "Attached files")
                    {
                        attFieldID= fields[i];
                        break;
                    }
                }
            }

            return attFieldID;
        }

        public void SetAttachFilesChecked(IJalmeZoSession sess, bool attachFilesFieldChecked)
        {
            IObjectContainer objectContainer = _ObjectContainerControl.ObjectContainer;
            if (objectContainer == null)
                return;
            // The attach field is searched for among the container's objects, not only among the
            // checked ones, so it can be checked even when it wasn't before.
            OID[] objIDs = objectContainer.GetObjectOIDs(0, true);
            if (objIDs == null || objIDs.Length == 0)
                return;

            OID attFieldID = _GetAttachFieldID(sess, objIDs);

            if (!attFieldID.IsEmptyOrUnspecified())
            {
                // This path edits the set directly, so it ignores AllowModification and doesn't go
                // through the toggle and repaint used for user input.
                if (attachFilesFieldChecked)
                {
                    if (!_CheckedFields.ContainsKey(attFieldID))
                    {
                        _CheckedFields[attFieldID] = null;
                        // The event fires before Refresh, and only when the set really changed;
                        // asking for the state it already has does nothing.
                        _FireOnFieldsChanged();
                        _ObjectContainerControl.Refresh();
                    }
                    
                }
                else
                {
                    if (_CheckedFields.ContainsKey(attFieldID))
                    {
                        _CheckedFields.Remove(attFieldID);
                        _FireOnFieldsChanged();
                        _ObjectContainerControl.Refresh();
                    }
                
                }
            }
        }
        #endregion
        #region IColumnValueProvider default implementation
        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // This member and those below add nothing of their own and forward each call unchanged
            // to the wrapped default provider.
            _ColumnValueProvider.EditingControlShowing(e);

        }

        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            _ColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
        }

        public void CellContentDoubleClick(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }

        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            _ColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public void CellParsing(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            _ColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
        }

        public void CellEndEdit(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            _ColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
        }

        public void CellBeginEdit(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            _ColumnValueProvider.CellBeginEdit(rowObject, columnFieldSettings, e);
        }

        public void CellClick(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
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
        #endregion
    }
}
