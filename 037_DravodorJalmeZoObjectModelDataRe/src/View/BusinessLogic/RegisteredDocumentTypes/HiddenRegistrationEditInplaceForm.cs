/*
 * Lets a user switch the "Turned on" flag of the numerator objects listed under a document type's
 * "Used numerators" attribute, by using checkboxes in that attribute's grid. After the form is
 * installed in its container, it finds the grid's form view and hooks its column loading so the
 * grid shows exactly three columns. On Init, it records each child's starting flag in
 * _InitialSelectedItems and wraps the grid's column value provider with
 * RegistrationColumnValueProvider. That wrapper keeps the set of checked OIDs, flips an OID on
 * each click in column 2 and marks the form dirty. SaveRoutine compares that set with the recorded
 * starting states, writes only the flags that changed, then records the states again.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.RegisteredDocumentTypes
{
    public partial class HiddenRegistrationEditInplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// These are public static fields rather than constants, so other code can reassign them at
        /// run time.
        /// </summary>
        public static string					UniqueName							= "{8C88A94A-DA9E-4915-A761-B586DB6E5977}";
        public static string					UsedNumeratorsAtrUniqueName			= "Used numerators";
        public static string					CategoryUniqueNameCategory			= "JalmeZo.Business logic.Department.EDMS";
        /// <summary>
        /// Resource strings are read once, when the type is first initialized.
        /// </summary>
        public static string					FormName							= Resource.HiddenRegistrationEditFormName;
        public static string					FormDescription						= Resource.HiddenRegistrationEditFormDescription;
        
        /// <summary>
        /// The same attribute name is read and written on each numerator object and is also used to
        /// pick the grid's checkbox column.
        /// </summary>
        public static string TurnedOnAttributeUniqueName = "Turned on";        
        protected Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.IObjectContainerInplaceForm _NumeratorsObjectContainerInplaceForm;

        /// <summary>
        /// Maps each child OID to its stored "Turned on" value, or to null when the property does
        /// not exist. The RegistrationColumnValueProvider constructor reads it, and SaveRoutine
        /// reads it again to find what changed.
        /// </summary>
        Dictionary<DS.OID, object> _InitialSelectedItems = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
        RegistrationColumnValueProvider		    _RegistrationColumnValueProvider;
        /// <summary>
        /// The form's own unsaved flag, separate from the base control's state. Grid clicks set it.
        /// </summary>
        bool _Dirty = false;

        public delegate void OnSelectItemDelegate(object sender, SelectItemEventArgs e);

        public HiddenRegistrationEditInplaceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The form is dirty if the base control has unsaved changes or a checkbox has been toggled
        /// since the last save.
        /// </summary>
        public override bool Dirty
        {
            get	
            {
                return base.Dirty || _Dirty;
            }
        }
        
        /// <summary>
        /// Raises DirtyChanged on every call, even when the state does not change.
        /// </summary>
        public void SetDirty(bool dirtyState)
        {
            _Dirty = dirtyState; 
            RaiseDirtyChanged(new EventArgs());
        }


        /// <summary>
        /// Writes checkbox changes to the numerator objects before the base save runs. Without a
        /// provider (numerator form not found at install), only base.SaveRoutine runs.
        /// </summary>
        protected override void SaveRoutine()
        {
            if(_RegistrationColumnValueProvider != null)
            {
                DS.OID[] selectedItems		    	    = _RegistrationColumnValueProvider.SelectedItems;

                // With recorded states, only OIDs in _InitialSelectedItems are checked. For
                // example, initial {A:true, B:false, C:null} with B and C selected saves A=false,
                // B=true and C=true.
                if(_InitialSelectedItems.Count > 0)
                {
                    // Builds a lookup of the currently checked OIDs so each recorded OID can be
                    // tested in one step.
                    Dictionary<DS.OID, object> finalEntries = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                    for(int i=0; i<selectedItems.Length; i++)
                        finalEntries.Add(selectedItems[i], true);

                    IDictionaryEnumerator initialEntries = _InitialSelectedItems.GetEnumerator();
                    while(initialEntries.MoveNext())
                    {
                        bool doSave = false;

                        DS.OID initialKey = (DS.OID)initialEntries.Key;
                        bool initialBoolValue = false;
                        // A null (property missing) counts as false when compared with a checked
                        // item.
                        if(initialEntries.Value != null) initialBoolValue = (bool)initialEntries.Value;

                        object finalEntry = false;
                        if(finalEntries.TryGetValue(initialKey, out finalEntry) == true)
                        {
                            if(initialBoolValue != (bool)finalEntry  && finalEntry != null ) doSave = true;
                        }
                        else
                        {
                            // An unchecked item counts as false. It is written only if its
                            // recorded value was true, so a null entry that stays unchecked is
                            // left as is.
                            finalEntry = false;
                            if(initialEntries.Value != null && (bool)initialEntries.Value != (bool)finalEntry) doSave = true;
                        }
                        if(doSave == true)
                        {
                            try
                            {
                                // Each changed numerator is opened, updated and saved on its own.
                                // An exception stops the loop with earlier objects already saved.
                                using( IObjectHolder regObj = ObjectHolder.OpenObject(null, initialKey) )
                                {
                                    regObj[TurnedOnAttributeUniqueName].BoolValue	= (bool)finalEntry;
                                    regObj.SaveChanges();
                                }
                            }
                            catch (Exception)
                            { throw; }
                        }
                    }
                }
                else
                {
                    // With no recorded states, every checked item is set to true and nothing is
                    // set to false.
                    for(int i=0; i<selectedItems.Length; i++)
                    {
                        try
                        {
                            using( IObjectHolder regObj = ObjectHolder.OpenObject(null, selectedItems[i]) )
                            {
                                regObj[TurnedOnAttributeUniqueName].BoolValue	= true;
                                regObj.SaveChanges();
                            }
                        }
                        catch (Exception)
                        { throw; }
                    }
                }
                // update initial states for next savings !
                if(ObjectHolder != null)
                {
                    // Reloads the recorded states from storage, so the next save compares against
                    // what was just written.
                    _FillInitialBlockedStates(ObjectHolder);
                }
            }
            base.SaveRoutine();
        }


        /// <summary>
        /// Clears the local flag without raising DirtyChanged, unlike SetDirty.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _Dirty = false;
        }

        /// <summary>
        /// The form has no visible control of its own. It works through the numerator grid of
        /// another form view.
        /// </summary>
        public override Control Control
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Initialize itself after install in container to form view.
        /// </summary>
        /// <param name="inplaceFormView"></param>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            // Uses only the first form view found for the attribute. If none is found, no grid is
            // hooked and the checkbox logic stays off.
            base.InstallInContainerComplete(inplaceFormView);

            IInplaceFormView[] usedNumeratorsFormViews = InplaceFormCollectionContainer.FindFormView(UsedNumeratorsAtrUniqueName);
            if(usedNumeratorsFormViews == null || usedNumeratorsFormViews.Length == 0) return;

            IInplaceFormView regFormView		= usedNumeratorsFormViews[0];
            if(regFormView == null) return;

            // The found form must be an ObjectContainerInplaceForm, because the next line casts it
            // directly to set the caption.
            _NumeratorsObjectContainerInplaceForm						= regFormView.InplaceForm as IObjectContainerInplaceForm;
            ((ObjectContainerInplaceForm)_NumeratorsObjectContainerInplaceForm).ChangedMessageBoxCaption	= Resource.MsgBoxCaption_SaveConfirmation;
            // Hooking column loading here lets _BeforeLoadObjectContainerColumns replace the
            // grid's default columns.
            _NumeratorsObjectContainerInplaceForm.BeforeLoadObjectContainerColumns	+=	new System.ComponentModel.CancelEventHandler(_BeforeLoadObjectContainerColumns);
        }


        /// <summary>
        /// The initial states are filled before the provider is built, because its constructor
        /// copies the checked set from _InitialSelectedItems.
        /// </summary>
        protected override void Init(IObjectHolder objectHolder, Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            if(objectHolder != null)
            {
                _FillInitialBlockedStates(objectHolder);

                if(_NumeratorsObjectContainerInplaceForm != null)
                {
                    // The grid's current provider becomes the wrapper's base and serves every
                    // column except the checkbox. If Init runs again, the earlier wrapper becomes
                    // the new base.
                    ObjectContainerControl oco		= (ObjectContainerControl)_NumeratorsObjectContainerInplaceForm.ObjectContainerView;
                    IColumnValueProvider			cvp		= oco.ColumnValueProvider;

                    _RegistrationColumnValueProvider= new RegistrationColumnValueProvider(cvp, _InitialSelectedItems);
                    _RegistrationColumnValueProvider.OnSelectItem	+= new OnSelectItemDelegate(RegistrationColumnValueProvider_OnSelectItem);
                    // From here on, the grid asks the wrapper for cell values and click handling.
                    oco.ColumnValueProvider			= _RegistrationColumnValueProvider;
                }
            }
        }


        

        /// <summary>
        /// Drops the recorded states and the provider. DirtyChanged is raised only if the form was
        /// dirty.
        /// </summary>
        public override void Shutdown()
        {
            _InitialSelectedItems.Clear();
            _RegistrationColumnValueProvider	= null;
            if(Dirty == true) SetDirty(false);

            base.Shutdown ();
        }



        #region helper methods 
        

        /// <summary>
        /// Reads every child of "Used numerators", written as a literal equal to
        /// UsedNumeratorsAtrUniqueName, and stores each one's "Turned on" value by OID.
        /// </summary>
        protected void _FillInitialBlockedStates(IObjectHolder objectHolder)
        {
            if(objectHolder == null) throw new ArgumentNullException("objectHolder");

                // collect initial values
            try
            {
                using( IObjectContainer children = objectHolder["Used numerators"].OpenChildrenObjectsContainer())
                {
                    // Asks for Count objects so that all children are returned in one call.
                    IObjectHolder[] children_cached = children.QueryObjects(children.Count,true);

                    // The dictionary is cleared only when children come back. With no children,
                    // entries from an earlier fill remain.
                    if (children_cached != null && children_cached.Length > 0)
                    {
                        _InitialSelectedItems.Clear();

                        for(int i=0; i<children_cached.Length; i++)
                        {
                            DS.OID initialId = children_cached[i].Id;
                            IObjectPropertyHolder boolPropHolder = children_cached[i][TurnedOnAttributeUniqueName];
                            object boolVal = null;
                            if(boolPropHolder != null && boolPropHolder.Exists == true)
                            {
                                boolVal = boolPropHolder.BoolValue;
                            }
                            // Indexer assignment, so a repeated OID overwrites the earlier value
                            // instead of throwing.
                            _InitialSelectedItems[initialId] = boolVal;
                        }
                    }
                }
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// Cancels the default column load and builds the three columns itself. Column order
        /// matters, because the provider treats index 2 as the checkbox column.
        /// </summary>
        private void _BeforeLoadObjectContainerColumns(object sender, CancelEventArgs e)
        {
            if(ObjectHolder == null || _NumeratorsObjectContainerInplaceForm == null) return;

            e.Cancel = true;
            _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Clear();

            // Takes the first match, so the "JalmeZo.Business logic.Numerator" category must
            // exist, or indexing the result fails.
            ICategoryDescriptionHolder	cat	= ObjectHolder.Session.CategoriesManager.FindCategories(new string[]{"JalmeZo.Business logic.Numerator"})[0];

            IDataGridViewFieldSettings[] dgvfs= new IDataGridViewFieldSettings[3];
            dgvfs[0] = _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Add(cat[PropertyTags.DisplayName]);
            dgvfs[0].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgvfs[1] = _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Add(cat["Number"]);
            dgvfs[1].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgvfs[2] = _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Add(cat[TurnedOnAttributeUniqueName], typeof(DataGridViewCheckBoxColumn));
            dgvfs[2].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Rows are sorted ascending by the display name column.
            _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Sort(new IDataGridViewFieldSettings[] {dgvfs[0]},new SortOrder[] {SortOrder.Ascending});
        }

        /// <summary>
        /// Every checkbox toggle marks the form dirty, even when a second click restores the
        /// original state.
        /// </summary>
        private void RegistrationColumnValueProvider_OnSelectItem(object sender, SelectItemEventArgs e)
        {
            SetDirty(true);
        }

        #endregion


        #region RegistrationColumnValueProvider 
        /// <summary>
        /// Wraps an existing column value provider. It answers column 2 from its own set of checked
        /// OIDs and passes other value queries to the base provider.
        /// </summary>
        public class RegistrationColumnValueProvider : IColumnValueProvider
        {
            public event OnSelectItemDelegate OnSelectItem;

            /// <summary>
            /// Only the keys matter here. A key's presence means the row is checked, and the values
            /// are always null.
            /// </summary>
            Dictionary<DS.OID, object>         _SelectedItems				= new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
            IColumnValueProvider			_BaseColumnValueProvider	= null;

            /// <summary>
            /// Both arguments are required. Only entries whose value is true start as checked, so
            /// false and null entries start unchecked.
            /// </summary>
            public RegistrationColumnValueProvider(IColumnValueProvider baseColumnValueProvider, Dictionary<DS.OID, object> initialItemsStates)
            {
                if(baseColumnValueProvider == null || initialItemsStates == null)
                    throw new ArgumentNullException();

                IDictionaryEnumerator entries = initialItemsStates.GetEnumerator();
                while(entries.MoveNext())
                {
                    if(entries.Value != null && (bool)entries.Value)
                    {
                        _SelectedItems.Add((DS.OID)entries.Key,null);
                    }
                }

                _BaseColumnValueProvider		= baseColumnValueProvider;
            }

            /// <summary>
            /// Returns a new array on each call, so callers cannot change the set through it.
            /// </summary>
            public DS.OID[] SelectedItems
            {
                get
                {
                    DS.OID[] result				= new DS.OID[_SelectedItems.Count];
                    _SelectedItems.Keys.CopyTo(result, 0);
                    return result;
                }
            }

            /// <summary>
            /// Toggles membership. For example, a checked OID is removed and the event reports
            /// false, and an unchecked one is added and the event reports true.
            /// </summary>
            internal void SelectItem(DS.OID selectionOID)
            {
                if(_SelectedItems.Remove(selectionOID) == false)
                {
                    _SelectedItems[selectionOID]	= null;
                }

                if(OnSelectItem != null)
                    OnSelectItem(this, new SelectItemEventArgs(selectionOID, _SelectedItems.ContainsKey(selectionOID)));
            }

            #region IColumnValueProvider Members

        
            /// <summary>
            /// Column 2 returns a bool from the checked set. Every other column comes from the base
            /// provider.
            /// </summary>
            public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
            {
                if(e.ColumnIndex == 2)
                {
                    return _SelectedItems.ContainsKey(rowObject.Id);
                }
                else
                    return _BaseColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
            }

            /// <summary>
            /// Does nothing and does not pass the cache request to the base provider.
            /// </summary>
            public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
            {}

            /// <summary>
            /// A content click on the checkbox column is the only action that changes the checked
            /// set.
            /// </summary>
            public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
                if(e.ColumnIndex == 2)
                {
                    SelectItem(rowObject.Id);
                }

            }

            public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {}

            public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e){}

            public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e){}

            public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e){}

            /// <summary>
            /// Editing is cancelled for every column, not only the checkbox, so cell values never
            /// come from typed input.
            /// </summary>
            public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
            {
                e.Cancel = true; // in this way we prevent begin of edit and prevent user input to cell content
                // Writes false into the cell of the column being edited, whichever column that is.
                columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
            }
        
            public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e){}

            public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e){}

            public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e){}

            public void MouseMove(DataGridView dataGridView, MouseEventArgs e){}

            #endregion
        }
        #endregion
    }
}
