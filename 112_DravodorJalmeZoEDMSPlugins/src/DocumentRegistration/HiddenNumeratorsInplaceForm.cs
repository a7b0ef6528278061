/*
 * A hidden inplace form with no control of its own that takes over the "Used numerators" object
 * container shown by a sibling form. Once installed, it finds that sibling by attribute name and
 * hooks its column loading, so the grid gets three columns: name, number and a "Turned on" check
 * box. On Init it records each numerator's initial "Turned on" value and wraps the container's
 * column value provider in RegistrationColumnValueProvider. A click in the check box column raises
 * OnSelectItem, and the form then flips that numerator's "Turned on" property on the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.DigitalSignature;
using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Registration;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Скрытая форма для настройки используемых нумераторов.
    /// </summary>
    [ToolboxItem(false), Browsable(false)]
    public class HiddenNumeratorsInplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// Holds the same identifier string as HiddenNumeratorsInplaceFormInfo.UniqueName.
        /// </summary>
        public static string UniqueName = "{8C88A94A-DA9E-4915-A761-B586DB6E5977}";
        /// <summary>
        /// Уникальное имя атрибута "Используемые нумераторы".
        /// </summary>
        public static string UsedNumeratorsAtrUniqueName = "Used numerators";

        public static string CategoryUniqueNameCategory = "JalmeZo.Business logic.Department.EDMS";
        /// <summary>
        /// Name of the numerator attribute that _FillInitialBlockedStates reads and that the check
        /// box column shows.
        /// </summary>
        public static string TurnedOnAttributeUniqueName = "Turned on";

        /// <summary>
        /// Контейнер нумераторов.
        /// </summary>
        protected IObjectContainerInplaceForm _NumeratorsObjectContainerInplaceForm;

        /// <summary>
        /// Наименование формы.
        /// </summary>
        public const string FormName = "HiddenNumeratorsInplaceForm";

        /// <summary>
        /// Поставщик значений для колонок контейнера.
        /// </summary>
        private RegistrationColumnValueProvider _RegistrationColumnValueProvider;

        /// <summary>
        /// Исходные состояния включения нумераторов.
        /// </summary>
        private Dictionary<OID, object> _InitialSelectedItems = new Dictionary<OID, object>(EqualityComparer.Instance);

        public HiddenNumeratorsInplaceForm()
        {
        }

        /// <summary>
        /// Получить форму, отображаемую в перечисляемом контейнере форм.
        /// </summary>
        public override Control Control
        {
            get
            {
                // Returning null means the form adds no visible control; it works only through the
                // sibling container form.
                return null;
            }
        }

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            // The sibling view is looked up by the "Used numerators" attribute name. When none is
            // found, or the first match is null, nothing is hooked and the form stays inert.
            IInplaceFormView[] formViewsFound = InplaceFormCollectionContainer.FindFormView(UsedNumeratorsAtrUniqueName);
            if (formViewsFound == null || formViewsFound.Length == 0) return;
            IInplaceFormView usedNumeratorsFromView = formViewsFound[0];
            if (usedNumeratorsFromView == null) return;
            // Keeps the sibling's form as the container interface and subscribes to its column
            // loading, so _BeforeLoadObjectContainerColumns runs whenever that event is raised.
            _NumeratorsObjectContainerInplaceForm = usedNumeratorsFromView.InplaceForm as IObjectContainerInplaceForm;
            _NumeratorsObjectContainerInplaceForm.BeforeLoadObjectContainerColumns += _BeforeLoadObjectContainerColumns;
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
            // With a null holder, neither the initial states nor the provider wrapper are set up.
            if (objectHolder != null)
            {
                _FillInitialBlockedStates(objectHolder);

                // The wrapper is installed only if InstallInContainerComplete has already found
                // the container form.
                if (_NumeratorsObjectContainerInplaceForm != null)
                {
                    // The view is cast to ObjectContainerControl to reach its provider. The
                    // current provider is wrapped rather than dropped, so cell values still come
                    // from it, and the wrapper then takes its place.
                    ObjectContainerControl objectContainer = (ObjectContainerControl)_NumeratorsObjectContainerInplaceForm.ObjectContainerView;
                    IColumnValueProvider columnValueProvider = objectContainer.ColumnValueProvider;
                    _RegistrationColumnValueProvider = new RegistrationColumnValueProvider(columnValueProvider);
                    // The handler is attached before the wrapper is installed, so the first check
                    // box click already reaches RegistrationColumnValueProvider_OnSelectItem.
                    _RegistrationColumnValueProvider.OnSelectItem += RegistrationColumnValueProvider_OnSelectItem;
                    objectContainer.ColumnValueProvider = _RegistrationColumnValueProvider;
                }
            }
        }

        public override void Shutdown()
        {
            // Drops the recorded states and the wrapper reference before the base class shuts
            // down.
            _InitialSelectedItems.Clear();
            _RegistrationColumnValueProvider = null;
            base.Shutdown();
        }

        /// <summary>
        /// Opens the child objects of the "Used numerators" attribute and queries them all at once.
        /// For each numerator OID it stores the "Turned on" value as a boxed bool, or null when
        /// that property is missing or does not exist.
        /// </summary>
        protected void _FillInitialBlockedStates(IObjectHolder objectHolder)
        {
            if (objectHolder == null) 
                throw new ArgumentNullException("objectHolder");
            // Any exception while reading is swallowed, which leaves the dictionary partly filled
            // or unchanged.
            try
            {
                using (IObjectContainer numerators = objectHolder[UsedNumeratorsAtrUniqueName].OpenChildrenObjectsContainer())
                {
                    // Asks for exactly Count objects, that is, every child in the container.
                    IObjectHolder[] objs = numerators.QueryObjects(numerators.Count, true);
                    // When no objects come back, the dictionary is not cleared and keeps whatever
                    // it held before.
                    if (objs != null && objs.Length > 0)
                    {
                        _InitialSelectedItems.Clear();
                        for (int i = 0; i < objs.Length; ++i)
                        {
                            OID objOID = objs[i].Id;
                            IObjectPropertyHolder objPropertyHolder = objs[i][TurnedOnAttributeUniqueName];
                            object startDateTime = null;
                            if (objPropertyHolder != null && objPropertyHolder.Exists)
                                startDateTime = objPropertyHolder.BoolValue;
                            // Uses indexer assignment, so a duplicate OID overwrites the earlier
                            // entry instead of throwing.
                            _InitialSelectedItems[objOID] = startDateTime;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Перед загрузкой обьктов контейнера, будет определен набор колонок.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _BeforeLoadObjectContainerColumns(object sender, CancelEventArgs e)
        {
            // The columns are left alone until both an object and the sibling container are known.
            if (ObjectHolder == null || _NumeratorsObjectContainerInplaceForm == null) return;
            // Sets Cancel on the event and clears the columns, so the grid ends up with only the
            // three columns built here.
            e.Cancel = true;
            _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Clear();
            // Takes the first category found for the numerator class; its attribute descriptions
            // supply the columns.
            ICategoryDescriptionHolder numeratorClass = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Numerator" })[0];
            IDataGridViewFieldSettings[] columns = new IDataGridViewFieldSettings[3];
            columns[0] = _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Add(numeratorClass[PropertyTags.DisplayName]);
            columns[0].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            columns[1] = _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Add(numeratorClass["Number"]);
            columns[1].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // The third column, at index 2, is a check box bound to "Turned on";
            // RegistrationColumnValueProvider.CellContentClick relies on this index.
            columns[2] = _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Columns.Add(numeratorClass[TurnedOnAttributeUniqueName], typeof(DataGridViewCheckBoxColumn));
            columns[2].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Rows are sorted ascending by the display-name column.
            _NumeratorsObjectContainerInplaceForm.ObjectContainerView.Sort(new IDataGridViewFieldSettings[] { columns[0] }, new SortOrder[] { SortOrder.Ascending });
        }

        /// <summary>
        /// Событие выбора элемента из перечня.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegistrationColumnValueProvider_OnSelectItem(object sender, SelectItemEventArgs e)
        {
            OID selectedItem = e.SelectedItem;
            // Reads only the TurnedOn tag of the clicked numerator from the session. The result is
            // indexed by object and then by property, so [0][0] is that single value.
            IPropertyValueHolder[][] propertyvalues = ObjectHolder.Session.GetObjectsProperties(new OID[] { selectedItem }, new[] { NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag });
            if (propertyvalues != null && propertyvalues.Length > 0)
            {
                bool turnedOn = false;
                // A missing property counts as false, so the first click on an unset numerator
                // writes true, and a numerator that is true becomes false.
                if (propertyvalues[0][0].Exists)
                    turnedOn = propertyvalues[0][0].Property.GetbVal();
                turnedOn = !turnedOn;
                ObjectProperty turnedOnObjectProperty = ObjectPropertyBuilder.Create(turnedOn, NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag);
                // The toggled value is written straight to the server through the object data
                // manager, apart from the grid cell.
                ObjectHolder.Session.ObjectDataManager.SetProperties(selectedItem, new ObjectProperty[] { turnedOnObjectProperty });
            }
        }

        /// <summary>
        /// Выполнить действия с формой.
        /// </summary>
        /// <param name="actionUniqueName">действие, которое надо выполнить</param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Поставщик значения свойства "Запущен" для операции регистрации.
        /// </summary>
        public class RegistrationColumnValueProvider : IColumnValueProvider
        {
            /// <summary>
            /// Делегат события выбора объекта, будет использован для назначения запуска регистрации. 
            /// </summary>
            public event OnSelectItemDelegate OnSelectItem;
            /// <summary>
            /// Предыдущий поставщик колонок.
            /// </summary>
            private IColumnValueProvider _BaseColumnValueProvider;
            /// <summary>
            /// Поставщик значения свойства "Запущен" для операции регистрации.
            /// </summary>
            /// <param name="baseColumnValueProvider"></param>
            public RegistrationColumnValueProvider(IColumnValueProvider baseColumnValueProvider)
            {
                // Keeps the provider that was installed before, so cell values still come from it.
                _BaseColumnValueProvider = baseColumnValueProvider;
            }

            internal void SelectItem(OID selectionOID)
            {
                // The event is raised only when there is a subscriber; the selected OID is passed
                // on with false as the second argument.
                if (this.OnSelectItem != null)
                    this.OnSelectItem(this, new SelectItemEventArgs(selectionOID, false));
            }

            public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
            {
                // Cell values pass through unchanged to the wrapped provider.
                return _BaseColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
            }

            public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
            {
                // Do nothing.
            }

            public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
                // Only clicks in column index 2, the "Turned on" check box, start the toggle;
                // clicks in other columns are ignored.
                if (e.ColumnIndex == 2)
                    this.SelectItem(rowObject.Id);
            }

            public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
            }

            public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
            {
            }

            public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
            {
            }

            public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
            {
            }

            public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
            {
                // запрет редактирования в ячейках
                e.Cancel = true;
                // After the edit is cancelled, the cell is set to false, so no edit stays in the
                // grid; in this code the stored flag changes only through OnSelectItem.
                columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
            }

            public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
            {
                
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
        }

        /// <summary>
        /// Signature of OnSelectItem, which receives the OID of the numerator whose check box was
        /// clicked.
        /// </summary>
        public delegate void OnSelectItemDelegate(object sender, SelectItemEventArgs e);
    }
}
