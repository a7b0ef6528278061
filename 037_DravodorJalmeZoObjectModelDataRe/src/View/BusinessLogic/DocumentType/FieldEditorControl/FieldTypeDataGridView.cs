/*
 * Shows document-type fields in a read-only grid with four columns: name, description, input type
 * and a required flag. It also keeps, for every field, a FieldInfo holding its grid row and
 * whether it is custom or inherited. A hidden field stays in the dictionary with a null row while
 * hidden fields are not shown, so ShowHidden and ReloadFields can bring its row back later. A
 * second dictionary chains fields that override or stand in for other fields, so removing or
 * editing a field can restore or repoint the one it covered. Initialize should run before any
 * field is added: it creates the four columns that each added row's four values fill, and it sets
 * the session used to compute the type text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using DS;
using Dravodor.FUIS.DataGridUI;
using PropTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using OIDComparer = Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
using Dravodor.JalmeZo.ObjectModel.Data;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using PropertyTag = DS.TPropertyTag;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl
{
    /// <summary>
    /// DataGridView для отображения полей
    /// </summary>
    public class FieldTypeDataGridView : DataGridView
    {
        /// <summary>
        /// Режим работы
        /// </summary>
        public enum WorkMode
        {
            /// <summary>
            /// Режим работы с документом
            /// </summary>
            Default,
            /// <summary>
            /// Режим работы с шаблоном
            /// </summary>
            TemplateField,
            /// <summary>
            /// Режим работы только со скрытыми полями
            /// </summary>
            OnlyHidden,
        }

        #region Types

        /// <summary>
        /// Описательная информация о поле
        /// </summary>
        protected enum FieldType : int
        {
            /// <summary>
            /// Пользовательское значение атрибута
            /// </summary>
            Custom = 0,
            /// <summary>
            /// Унаследованное значение атрибута
            /// </summary>
            Inherited = 1,
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created once in InitializeDataGrid and added in this order, which fixes the cell
        /// positions used elsewhere: 0 name, 1 description, 2 type text, 3 required checkbox.
        /// </summary>
        private DataGridViewTextBoxColumn _FieldNameColumn;
        private DataGridViewTextBoxColumn _FieldDescriptionColumn;
        private DataGridViewTextBoxColumn _FieldTypeColumn;
        private DataGridViewDisableCheckBoxColumn _FieldRequiredColumn;
        /// <summary>
        /// Passed to the type-settings helper when an attribute's format is turned into the type
        /// column text. Assigning it through the JalmeZoSession setter clears the whole grid if a
        /// session was already set.
        /// </summary>
        private IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Foreground and background colors applied by SetColorSchemaForRow: the custom pair for
        /// custom rows, the inherited pair for inherited rows. InitializeDataGrid resets all four
        /// to black or gray on white, so values set before the first Initialize call are
        /// overwritten.
        /// </summary>
        private Color _CustomFieldColor;
        private Color _InheritedFieldColor;
        private Color _CustomFieldBackColor;
        private Color _InheritedFieldBackColor;
        /// <summary>
        /// When false, hidden fields are stored with a null row. Changing it through ShowHidden
        /// runs ReloadFields, which inserts or removes those rows.
        /// </summary>
        private bool _ShowHidden;
        /// <summary>
        /// Makes InitializeDataGrid add the columns only once, so repeated Initialize calls only
        /// change the session.
        /// </summary>
        private bool _Initialized;

        /// <summary>
        /// Отношение между атрибутом в дата гриде и типом поля в документе/шаблоне
        /// </summary>
        private readonly Dictionary<DocumentTypeFieldDescription, FieldInfo> _DTFDsToDGVRs = new Dictionary<DocumentTypeFieldDescription, FieldInfo>();
        /// <summary>
        /// Dictionary of fields or their dependence(this is used to determine field default values)
        /// </summary>
        private readonly Dictionary<DocumentTypeFieldDescription, DependenceInfo> _FieldsDependence = new Dictionary<DocumentTypeFieldDescription, DependenceInfo>();
        /// <summary>
        /// Emptied together with the other two dictionaries in Clear.
        /// </summary>
        private readonly Dictionary<PropertyTag, IFieldSettings> _FieldSettingsWithPropTag = new Dictionary<PropertyTag, IFieldSettings>();
        /// <summary>
        /// Decides whether IsFieldExist matches fields by display name or by name, and whether
        /// SetColorSchemaForRow distinguishes inherited rows at all.
        /// </summary>
        private WorkMode _Mode;

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор в режиме Default
        /// </summary>
        public FieldTypeDataGridView()
        {
            // The mode set here is overwritten when the mode-taking constructor chains to this
            // one.
            Mode = WorkMode.Default;
            BorderStyle = BorderStyle.None;

            InitializeComponent();
        }

        /// <summary>
        /// Конструктор
        /// </summary> 
        /// <param name="mode">Режим работы</param> 
        public FieldTypeDataGridView(WorkMode mode)
            : this()
        {
            // Runs after the default constructor has finished, so this mode replaces Default.
            Mode = mode;
        }

        #endregion

        #region override methods

        /// <summary>
        /// Освобождение ресурсов
        /// </summary> 
        /// <param name="disposing">Освобождать ли управляемые ресурсы</param> 
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer. The
            // base DataGridView is disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #region initialize methods

        /// <summary>
        /// Инициализация 
        /// </summary>
        private void InitializeDataGrid()
        {
            // Columns and default colors are set up only on the first call.
            if (_Initialized)
            {
                return;
            }

            //стандартные значения атрибутов
            _ShowHidden = false;
            // Users cannot add, delete or resize rows, so rows appear and disappear only through
            // this class, which records each row in _DTFDsToDGVRs.
            RowHeadersVisible = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ScrollBars = ScrollBars.Vertical;
            _CustomFieldColor = Color.Black;
            _InheritedFieldColor = Color.Gray;

            _CustomFieldBackColor = Color.White;
            _InheritedFieldBackColor = Color.White;

            // The grid builds its own columns here rather than in InitializeComponent, so a grid
            // that is never initialized has no columns.
            _FieldNameColumn = new DataGridViewTextBoxColumn();
            _FieldDescriptionColumn = new DataGridViewTextBoxColumn();
            _FieldTypeColumn = new DataGridViewTextBoxColumn();
            _FieldRequiredColumn = new DataGridViewDisableCheckBoxColumn();

            _FieldNameColumn.HeaderText = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Resources.Name;
            _FieldNameColumn.Name = "FieldNameColumn";
            _FieldNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            _FieldNameColumn.ReadOnly = true;
            _FieldNameColumn.Width = 250;
            _FieldNameColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            _FieldDescriptionColumn.HeaderText = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Resources.Description;
            _FieldDescriptionColumn.Name = "FieldDescriptionColumn";
            _FieldDescriptionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            _FieldDescriptionColumn.ReadOnly = true;
            _FieldDescriptionColumn.Width = 300;
            _FieldDescriptionColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            _FieldTypeColumn.HeaderText = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Resources.Type;
            _FieldTypeColumn.Name = "FieldTypeColumn";
            _FieldTypeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _FieldRequiredColumn.Width = 250;
            _FieldTypeColumn.ReadOnly = true;
            _FieldTypeColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            // The required column uses a checkbox cell that OnRowsAdded disables on each new row,
            // so it shows ValueRequired without accepting edits.
            _FieldRequiredColumn.HeaderText = Resources.Required;
            _FieldRequiredColumn.Name = "FieldRequiredColumn";
            _FieldRequiredColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            _FieldRequiredColumn.Width = 30;
            _FieldRequiredColumn.ReadOnly = true;
            _FieldRequiredColumn.SortMode = DataGridViewColumnSortMode.Automatic;

            // The array order sets the column order and so the cell indices that EditField and
            // OnRowsAdded rely on.
            Columns.AddRange(new DataGridViewColumn[] { _FieldNameColumn, 
                                                        _FieldDescriptionColumn, 
                                                        _FieldTypeColumn, 
                                                        _FieldRequiredColumn });

            _Initialized = true;

        }

        #endregion

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="jalmeZoSession"></param>
        public void Initialize(IJalmeZoSession jalmeZoSession)
        {
            // The columns are created before the session is assigned. Calling Initialize again
            // with a session already set clears all fields and rows, so re-initializing starts
            // from an empty grid.
            InitializeDataGrid();
            JalmeZoSession = jalmeZoSession;
        }

        #region properties

        /// <summary>
        /// JalmeZoSession
        /// </summary>
        public IJalmeZoSession JalmeZoSession
        {
            // Write-only. The first assignment keeps fields already added, while every later
            // assignment calls Clear first.
            set
            {
                if (_JalmeZoSession != null)
                {
                    Clear();
                }
                _JalmeZoSession = value;
            }
        }

        /// <summary>
        /// Цвет видимого поля
        /// </summary>
        public Color VisibleFieldColor
        {
            // Returns the foreground color used for rows of custom fields.
            get
            {
                return _CustomFieldColor;
            }
            set
            {
                // Affects only rows colored after this point; rows already drawn keep their color
                // until SetColorSchemaForRow runs on them again.
                _CustomFieldColor = value;
            }
        }

        /// <summary>
        /// Цвет невидимого поля
        /// </summary>
        public Color HiddenFieldColor
        {
            get
            {
                // Returns the foreground color used for rows of inherited fields.
                return _InheritedFieldColor;
            }
            set
            {
                _InheritedFieldColor = value;
            }
        }
        /// <summary>
        /// Цвет фона видимого поля
        /// </summary>
        public Color VisibleFieldBackColor
        {
            get
            {
                // Returns the background color used for rows of custom fields.
                return _CustomFieldBackColor;
            }
            set
            {
                _CustomFieldBackColor = value;
            }
        }

        /// <summary>
        /// Цвет фона невидимого поля
        /// </summary>
        public Color HiddenFieldBackColor
        {
            get
            {
                // Returns the background color used for rows of inherited fields.
                return _InheritedFieldBackColor;
            }
            set
            {
                _InheritedFieldBackColor = value;
            }
        }

        /// <summary>
        /// Отображать ли скрытые поля
        /// </summary>
        public bool ShowHidden
        {
            get
            {
                return _ShowHidden;
            }
            set
            {
                // ReloadFields runs even when the value is unchanged; in that case it only clears
                // and reapplies the current selection.
                _ShowHidden = value;
                ReloadFields();
            }
        }
        /// <summary>
        /// Режим работы
        /// </summary>
        public WorkMode Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                // Changing the mode does not rematch or recolor existing rows; it only affects
                // later matching and coloring.
                _Mode = value;
            }
        }

        /// <summary>
        /// Список пользовательских полей
        /// </summary>
        public DocumentTypeFieldDescription[] CustomFields
        {
            get
            {
                // Returns an empty array rather than null when no field is stored.
                if (_DTFDsToDGVRs.Count <= 0)
                {
                    return new DocumentTypeFieldDescription[0];
                }

                var documentTypeFields = new List<DocumentTypeFieldDescription>();

                // Collects keys whose FieldInfo is marked custom, in dictionary enumeration order.
                // Hidden fields without a row are included.
                for (int i = 0; i < _DTFDsToDGVRs.Count; i++)
                {
                    if (IsFieldCustom(_DTFDsToDGVRs.ElementAt(i).Key))
                    {
                        documentTypeFields.Add(_DTFDsToDGVRs.ElementAt(i).Key);
                    }
                }

                return documentTypeFields.ToArray();
            }
        }

        /// <summary>
        /// Список видимых полей(для тех документов или категорий,где было это поле)
        /// </summary>
        public DocumentTypeFieldDescription[] VisibleFields
        {
            get
            {
                // Returns an empty array rather than null when no field is stored.
                if (_DTFDsToDGVRs.Count <= 0)
                {
                    return new DocumentTypeFieldDescription[0];
                }

                var fieldDescriptions = new List<DocumentTypeFieldDescription>();
                foreach (var fieldDescription in _DTFDsToDGVRs)
                {
                    // Filters on the field's own Hidden flag, not on whether it has a row. With
                    // ShowHidden on, hidden rows on screen are still left out, and both custom and
                    // inherited fields are included.
                    if (fieldDescription.Key.AttributeDescription2.Hidden == false)
                    {
                        fieldDescriptions.Add(fieldDescription.Key);
                    }
                }
                return fieldDescriptions.ToArray();
            }
        }

        /// <summary>
        /// Список унаследованных полей
        /// </summary>
        public DocumentTypeFieldDescription[] InheritedFields
        {
            // Returns an empty array rather than null when no field is stored.
            get
            {
                if (_DTFDsToDGVRs.Count <= 0)
                {
                    return new DocumentTypeFieldDescription[0];
                }

                var documentTypeFields = new List<DocumentTypeFieldDescription>();

                // The complement of CustomFields over the same keys, so every stored field appears
                // in exactly one of the two arrays.
                for (int i = 0; i < _DTFDsToDGVRs.Count; i++)
                {
                    if (!IsFieldCustom(_DTFDsToDGVRs.ElementAt(i).Key))
                    {
                        documentTypeFields.Add(_DTFDsToDGVRs.ElementAt(i).Key);
                    }
                }

                return documentTypeFields.ToArray();
            }
        }

        /// <summary>
        /// Выбранные поля
        /// </summary>
        public DocumentTypeFieldDescription[] SelectedFields
        {
            get
            {
                // Returns an empty array when nothing is stored or nothing is selected.
                if (_DTFDsToDGVRs.Count <= 0 || SelectedRows.Count <= 0)
                {
                    return new DocumentTypeFieldDescription[0];
                }

                // Selected rows are copied to an array and mapped back to their fields by row
                // reference. A row not found in the dictionary yields a null entry.
                var rows = new DataGridViewRow[SelectedRows.Count];
                SelectedRows.CopyTo(rows, 0);

                return GetFieldsDescriptionAssocWithRows(rows);
            }
        }

        /// <summary>
        /// Список полей
        /// </summary>
        public DocumentTypeFieldDescription[] Fields
        {
            get
            {
                // Returns every stored key, including hidden fields without a row. Fields
                // reachable only through the dependence dictionary are not part of it.
                return _DTFDsToDGVRs.Keys.ToArray();
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Метод делает видимым \ невидимым поля
        /// </summary> 
        public void ReloadFields()
        {
            // With no fields stored there is nothing to show, hide or reselect.
            if (_DTFDsToDGVRs.Count <= 0)
            {// лист полей пуст
                return;
            }

            // The selection is captured before rows are inserted or removed so it can be reapplied
            // at the end. Fields whose rows are removed just stay unselected, because SelectField
            // skips entries without a row.
            var selectedFieldsDescription = SelectedFields;
            if (_ShowHidden == true)
            {
                // Showing hidden fields gives a row to each hidden field that has none, colored by
                // its FieldInfo custom flag. Fields that already have a row are left alone.
                for (int i = 0; i < _DTFDsToDGVRs.Count; i++)
                {
                    if (_DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription2.Hidden == true)
                    {
                        if (_DTFDsToDGVRs.ElementAt(i).Value.DGVR == null)
                        {
                            //если атрибут должен быть в ранее находился в скрытых и ему нет соответствтия в классе
                            int index = i > Rows.Count ? Rows.Count : i;
                            // The row goes at the field's position in dictionary enumeration
                            // order, clamped to the current row count. Example: with 5 stored
                            // fields and 2 rows, the field at position 4 is inserted at index 2,
                            // that is, appended.
                            Rows.Insert(index, new object[] { 
                                _DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription.DisplayName,
                                _DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription.Description,
                                _GetFieldType(_DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription),
                                _DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription2.ValueRequired});

                            // The row is read back by index and recorded, so later hides, edits
                            // and selection can find it.
                            _DTFDsToDGVRs.ElementAt(i).Value.DGVR = Rows[index];
                            SetColorSchemaForRow(_DTFDsToDGVRs.ElementAt(i).Value.DGVR,
                                            _DTFDsToDGVRs.ElementAt(i).Value.Custom
                                                ? FieldType.Custom
                                                : FieldType.Inherited);
                        }
                    }
                }
            }
            else
            {
                // Hiding walks the entries backwards and removes, disposes and nulls the row of
                // each hidden field. The entry itself is kept so the field can be shown again.
                for (int i = _DTFDsToDGVRs.Count - 1; i >= 0; i--)
                {
                    if (_DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription2.Hidden == true)
                    {
                        if (_DTFDsToDGVRs.ElementAt(i).Value.DGVR != null)
                        {
                            Rows.Remove(_DTFDsToDGVRs.ElementAt(i).Value.DGVR);
                            _DTFDsToDGVRs.ElementAt(i).Value.DGVR.Dispose();
                            _DTFDsToDGVRs.ElementAt(i).Value.DGVR = null;
                        }
                    }
                }
            }
            // The whole selection is cleared, then only the previously selected fields that still
            // have a row are selected again.
            DeselectAllFields();
            SelectFields(selectedFieldsDescription);
        }

        /// <summary>
        /// Очистка всех полей из списка
        /// </summary>
        public void Clear()
        {
            // Empties all three dictionaries and the rows, so dependence chains are lost along
            // with the fields.
            _DTFDsToDGVRs.Clear();
            _FieldsDependence.Clear();
            _FieldSettingsWithPropTag.Clear();
            Rows.Clear();
        }

        /// <summary>
        /// Удаляет из словаря все значения, кроме заданных
        /// </summary>
        /// <param name="fieldsDescription">Поля, которые нужно сохранить</param>
        /// <param name="exceptCustom">Сохраняются ли в словаре пользовательские поля</param>
        /// <returns>Оставшиеся поля</returns>
        public DocumentTypeFieldDescription[] DeleteAllFieldsExceptThese(DocumentTypeFieldDescription[] fieldsDescription, bool exceptCustom)
        {
            // Dependence links of every field, including kept ones, are dropped before any
            // matching.
            _FieldsDependence.Clear();

            // With nothing stored, every requested field is new, so the input is returned
            // unchanged for the caller to add.
            if (_DTFDsToDGVRs.Count <= 0)
            {
                Rows.Clear();
                return fieldsDescription;
            }

            // A null or empty keep-list removes nothing and returns null.
            if (fieldsDescription == null || fieldsDescription.Length == 0)
            {
                return null;
            }

            // Incoming fields are indexed by attribute OID through the OID comparer. Two entries
            // with the same OID make Dictionary.Add throw ArgumentException.
            var except = new Dictionary<OID, DocumentTypeFieldDescription>(OIDComparer.Instance);

            foreach (var documentTypeFieldDescription in fieldsDescription)
            {
                except.Add(documentTypeFieldDescription.AttributeDescription.AttributeOID, documentTypeFieldDescription);
            }

            // Changes are collected into lists first because adding or removing keys while
            // enumerating _DTFDsToDGVRs would throw InvalidOperationException.
            var forRemove = new List<DocumentTypeFieldDescription>();
            var forReplace = new List<DocumentTypeFieldDescription>();

            //если при исключениии одного поля имеется 2 поля и зависимых, то будет только 1, так как исключения вернет только 1
            foreach (var dtDescription in _DTFDsToDGVRs)
            {
                // A stored field whose OID is requested is re-keyed, a custom field is kept as-is
                // when exceptCustom is true, and every other field is removed. Example: stored A
                // and custom B, input A′ and C, exceptCustom true gives A re-keyed to A′, B kept,
                // and C returned.
                if (except.ContainsKey(dtDescription.Key.AttributeDescription.AttributeOID))
                {
                    forReplace.Add(dtDescription.Key);
                    continue;
                }
                if (dtDescription.Value.Custom && exceptCustom)
                {
                    continue;
                }
                forRemove.Add(dtDescription.Key);
            }

            foreach (var doctypeFieldDescription in forReplace)
            {
                // The incoming description takes over the stored FieldInfo, so the row and custom
                // flag carry over. The row's cells are not rewritten from the new description.
                _DTFDsToDGVRs.Add(except[doctypeFieldDescription.AttributeDescription.AttributeOID],
                                          _DTFDsToDGVRs[doctypeFieldDescription]);

                if (_FieldsDependence != null && _FieldsDependence.ContainsKey(doctypeFieldDescription))
                {
                    var ownDocTypeFieldDescription = GetKeyByValueFromDependenceDic(doctypeFieldDescription);
                    if (ownDocTypeFieldDescription != null)
                    {
                        _FieldsDependence[ownDocTypeFieldDescription].DocTypeFieldDesc =
                            except[doctypeFieldDescription.AttributeDescription.AttributeOID];
                    }
                    _FieldsDependence.Add(except[doctypeFieldDescription.AttributeDescription.AttributeOID],
                                          _FieldsDependence[doctypeFieldDescription]);
                    _FieldsDependence.Remove(doctypeFieldDescription);
                }

                _DTFDsToDGVRs.Remove(doctypeFieldDescription);
                // Matched OIDs leave the except dictionary, so afterwards it holds only requested
                // fields not yet in the grid.
                except.Remove(doctypeFieldDescription.AttributeDescription.AttributeOID);
            }

            foreach (var doctypeFieldDescription in forRemove)
            {
                // A removed field's row is taken out of the grid and disposed before its entry is
                // deleted.
                if (_DTFDsToDGVRs[doctypeFieldDescription].DGVR != null)
                {
                    Rows.Remove(_DTFDsToDGVRs[doctypeFieldDescription].DGVR);
                    _DTFDsToDGVRs[doctypeFieldDescription].DGVR.Dispose();
                    _DTFDsToDGVRs[doctypeFieldDescription].DGVR = null;
                }

                if (_FieldsDependence != null && _FieldsDependence.ContainsKey(doctypeFieldDescription))
                {
                    _RemoveDependeces(doctypeFieldDescription);
                }

                _DTFDsToDGVRs.Remove(doctypeFieldDescription);
            }
            // Returns null rather than an empty array when every requested field was already
            // present.
            if (except.Count <= 0)
            {
                return null;
            }

            return except.Values.ToArray();
        }

        /// <summary>
        /// Удаляет из словаря все значения, кроме заданных
        /// </summary>
        /// <param name="fieldsDescription">Поля, которые нужно сохранить</param>
        /// <returns>Оставшиеся поля</returns>
        public DocumentTypeFieldDescription[] ReplaceExistingFieldsWithThese(DocumentTypeFieldDescription[] fieldsDescription)
        {
            // Uses the same OID matching as DeleteAllFieldsExceptThese, but removes no stored
            // field and keeps dependence links unless the grid is empty.
            if (_DTFDsToDGVRs.Count <= 0)
            {
                _FieldsDependence.Clear();
                Rows.Clear();
                return fieldsDescription;
            }

            if (fieldsDescription == null || fieldsDescription.Length == 0)
            {
                return null;
            }

            // Two incoming fields with the same OID make Dictionary.Add throw ArgumentException.
            var except = new Dictionary<OID, DocumentTypeFieldDescription>(OIDComparer.Instance);

            foreach (var documentTypeFieldDescription in fieldsDescription)
            {
                except.Add(documentTypeFieldDescription.AttributeDescription.AttributeOID, documentTypeFieldDescription);
            }

            //если при исключениии одного поля имеется 2 поля и зависимых, то будет только 1, так как исключения вернет только 1
            var forReplace = (from dtDescription in _DTFDsToDGVRs
                              where except.ContainsKey(dtDescription.Key.AttributeDescription.AttributeOID)
                              select dtDescription.Key).ToList();

            // Each matched stored field hands its FieldInfo, with row and custom flag, to the
            // incoming description. Row cells are not refreshed.
            foreach (var doctypeFieldDescription in forReplace)
            {
                _DTFDsToDGVRs.Add(except[doctypeFieldDescription.AttributeDescription.AttributeOID],
                                          _DTFDsToDGVRs[doctypeFieldDescription]);

                // The dependence entry moves with the field. The entry that pointed at the old
                // description is repointed to the new one, and the old description's own entry is
                // re-keyed under the new one.
                if (_FieldsDependence != null && _FieldsDependence.ContainsKey(doctypeFieldDescription))
                {
                    var ownDocTypeFieldDescription = GetKeyByValueFromDependenceDic(doctypeFieldDescription);
                    if (ownDocTypeFieldDescription != null)
                    {
                        _FieldsDependence[ownDocTypeFieldDescription].DocTypeFieldDesc =
                            except[doctypeFieldDescription.AttributeDescription.AttributeOID];
                    }
                    _FieldsDependence.Add(except[doctypeFieldDescription.AttributeDescription.AttributeOID],
                                          _FieldsDependence[doctypeFieldDescription]);
                    _FieldsDependence.Remove(doctypeFieldDescription);
                }

                _DTFDsToDGVRs.Remove(doctypeFieldDescription);
                except.Remove(doctypeFieldDescription.AttributeDescription.AttributeOID);
            }

            // Returns the requested fields not yet in the grid, or null when all of them matched.
            if (except.Count <= 0)
            {
                return null;
            }
            return except.Values.ToArray();
        }

        /// <summary>
        /// Удалить зависимости
        /// </summary>
        /// <param name="fieldDesc"></param>
        private void _RemoveDependeces(DocumentTypeFieldDescription fieldDesc)
        {
            // The recursion stops on a null field or an empty dependence dictionary.
            if (fieldDesc == null || _FieldsDependence == null || _FieldsDependence.Count <= 0)
            {
                return;
            }

            // Walks the chain toward its head: the field's own entry is removed, then the same is
            // done for the field that depended on it. Example: with A→B and B→C, a call with B
            // finds A, removes B→C, then removes A→B, then stops on null.
            var ownDocTypeFieldDescription = GetKeyByValueFromDependenceDic(fieldDesc);
            _FieldsDependence.Remove(fieldDesc);
            _RemoveDependeces(ownDocTypeFieldDescription);
        }

        /// <summary>
        /// Добавление полей
        /// </summary>
        /// <param name="fieldsDescription">Коллекция полей</param> 
        public void AddFields(DocumentTypeFieldDescription[] fieldsDescription)
        {
            // This overload treats every field as custom.
            AddFields(fieldsDescription, true);
        }

        /// <summary>
        /// Добавление полей
        /// </summary>
        /// <param name="fieldsDescription">Коллекция полей</param>
        /// <param name="custom">Пользовательские или унаследованные поля</param>
        public void AddFields(DocumentTypeFieldDescription[] fieldsDescription, bool custom)
        {
            // A null array throws NullReferenceException here; an empty one adds nothing.
            if (fieldsDescription.Length == 0)
            {// путой список
                return;
            }

            foreach (var fieldDescription in fieldsDescription)
            {
                AddField(fieldDescription, custom);
            }
        }

        /// <summary>
        /// По дефолту является пользовательским полем
        /// </summary>
        /// <param name="fieldDescription">Описание поля</param> 
        public void AddField(DocumentTypeFieldDescription fieldDescription)
        {
            AddField(fieldDescription, true);
        }

        /// <summary>
        /// Добавление поля
        /// </summary>
        /// <param name="fieldDescription">Описание поля</param> 
        /// <param name="custom">Пользовательское или унаследованное поле</param>  
        public void AddField(DocumentTypeFieldDescription fieldDescription, bool custom)
        {
            // Matches by property tag plus name (display name in TemplateField mode), not by OID,
            // so a field with a new OID can still replace a stored one.
            var findedDocumentTypeFieldDesc = IsFieldExist(fieldDescription);
            var isFinded = findedDocumentTypeFieldDesc != null;
            int rowIndex = -1;

            //ne pokazivat skritie esli oni ne pokazivayutsa  
            if (!fieldDescription.AttributeDescription2.Hidden
                || (fieldDescription.AttributeDescription2.Hidden && _ShowHidden))
            {
                // A row is created up front only for a new field that should be displayed.
                // rowIndex stays -1 for already stored fields and for hidden fields while hidden
                // ones are not shown.
                if (!isFinded)
                {
                    rowIndex = Rows.Add(new object[] {
                        fieldDescription.AttributeDescription.DisplayName, 
                        fieldDescription.AttributeDescription.Description,
                        _GetFieldType(fieldDescription.AttributeDescription),
                        fieldDescription.AttributeDescription2.ValueRequired
                    });
                }
            }
            
            if (rowIndex < 0)
            {
                if (isFinded)
                {
                    // If the stored field is custom, or the incoming one is inherited, the stored
                    // field wins. The incoming one is appended to its dependence chain with custom
                    // false, and no row changes.
                    if (_DTFDsToDGVRs[findedDocumentTypeFieldDesc].Custom || !custom)
                    {// esli v grid est pole takoe je i teespadaet pole na nadbavku
                        var ownDependence = new DependenceInfo(fieldDescription, false);
                        AddFieldToDependenceDic(findedDocumentTypeFieldDesc, ownDependence);
                        return;
                    }

                    // Otherwise an incoming custom field replaces a stored inherited one. Its row
                    // is removed first if the new field is hidden and hidden fields are not shown.
                    if (_DTFDsToDGVRs[findedDocumentTypeFieldDesc].DGVR != null 
                        && fieldDescription.AttributeDescription2.Hidden
                        && !_ShowHidden)
                    {
                        Rows.Remove(_DTFDsToDGVRs[findedDocumentTypeFieldDesc].DGVR);
                        _DTFDsToDGVRs[findedDocumentTypeFieldDesc].DGVR.Dispose();
                        _DTFDsToDGVRs[findedDocumentTypeFieldDesc].DGVR = null;
                    }

                    // A new FieldInfo reuses the stored row, if any, with the incoming custom
                    // flag.
                    var updatingFieldInfo = new FieldInfo(_DTFDsToDGVRs[findedDocumentTypeFieldDesc].DGVR, custom);

                    if (_DTFDsToDGVRs[findedDocumentTypeFieldDesc].DGVR != null)
                    {
                        // Only the first three cells are rewritten, and only when the name,
                        // description or type text differ. The required cell keeps its earlier
                        // value.
                        if (fieldDescription.AttributeDescription.DisplayName !=
                                findedDocumentTypeFieldDesc.AttributeDescription.DisplayName
                            || fieldDescription.AttributeDescription.Description !=
                                findedDocumentTypeFieldDesc.AttributeDescription.Description
                            || _GetFieldType(fieldDescription.AttributeDescription) !=
                                _GetFieldType(findedDocumentTypeFieldDesc.AttributeDescription))
                        {
                            _DTFDsToDGVRs[findedDocumentTypeFieldDesc].DGVR.SetValues(new object[] {
                            fieldDescription.AttributeDescription.DisplayName, 
                            fieldDescription.AttributeDescription.Description,
                            _GetFieldType(fieldDescription.AttributeDescription)});
                        }
                    }
                    
                    // A stored field that had no row gets one now if the replacing field is
                    // visible or hidden fields are shown.
                    if (updatingFieldInfo.DGVR == null)
                    {// esli v skritie pole v teme vremya kogda na nego est dependence
                        if (!fieldDescription.AttributeDescription2.Hidden
                            || (fieldDescription.AttributeDescription2.Hidden && _ShowHidden))
                        {
                            int index = Rows.Add(new object[] {
                                fieldDescription.AttributeDescription.DisplayName, 
                                fieldDescription.AttributeDescription.Description,
                                _GetFieldType(fieldDescription.AttributeDescription),
                                fieldDescription.AttributeDescription2.ValueRequired});
                            updatingFieldInfo.DGVR = Rows[index];
                        }
                    }
                    _DTFDsToDGVRs.Add(fieldDescription, updatingFieldInfo);

                    if (_DTFDsToDGVRs[fieldDescription].DGVR != null)
                    {
                        SetColorSchemaForRow(_DTFDsToDGVRs[fieldDescription].DGVR,
                                             _DTFDsToDGVRs[fieldDescription].Custom
                                                 ? FieldType.Custom
                                                 : FieldType.Inherited);
                    }

                    // The replaced field becomes the new field's dependence with its own custom
                    // flag, which is false on this path. RemoveField uses this entry to bring it
                    // back, and the old key is removed afterwards.
                    var oldDependence = new DependenceInfo(findedDocumentTypeFieldDesc,
                                                           _DTFDsToDGVRs[findedDocumentTypeFieldDesc].Custom);
                    _FieldsDependence.Add(fieldDescription, oldDependence);
                    _DTFDsToDGVRs.Remove(findedDocumentTypeFieldDesc);
                }
                else
                {//proverka dla togo esli polya net v spiske,no i takogo je dla skritoqo pola potomy qto eti 3 proverki v
                // stroke(1,2) universelni i obrabativauutsya vseqda
                    if (fieldDescription.AttributeDescription2.Hidden)
                    {// esli v skritie pole v etoy pole 
                        // Reached only for a new hidden field while hidden fields are not shown.
                        // It is stored without a row until ReloadFields gives it one.
                        _DTFDsToDGVRs.Add(fieldDescription, new FieldInfo(null, custom));
                    }
                }
            }
            else
            {
                // A new field whose row was just added is recorded with that row and colored by
                // its custom flag.
                _DTFDsToDGVRs.Add(fieldDescription, new FieldInfo(Rows[rowIndex], custom));
                SetColorSchemaForRow(Rows[rowIndex], _DTFDsToDGVRs[fieldDescription].Custom
                                                         ? FieldType.Custom
                                                         : FieldType.Inherited);
            }
        }

        /// <summary>
        /// Добавляет поле и его зависимость в словарь зависимостей
        /// </summary>
        /// <param name="ownField">Собственное поле в документе</param> 
        /// <param name="dependenceInfo">Информация о зависимости</param> 
        private void AddFieldToDependenceDic(DocumentTypeFieldDescription ownField, DependenceInfo dependenceInfo)
        {
            // If the owner already has a dependence with a different OID, the new dependence is
            // attached at the end of that chain. A dependence with the same OID is ignored.
            // Example: with A→B stored, adding C to A recurses to B and stores B→C.
            if (_FieldsDependence.ContainsKey(ownField))
            {
                if (
                    !_FieldsDependence[ownField].DocTypeFieldDesc.AttributeDescription.AttributeOID.IsEquals(
                         dependenceInfo.DocTypeFieldDesc.AttributeDescription.AttributeOID))
                {
                    AddFieldToDependenceDic(_FieldsDependence[ownField].DocTypeFieldDesc, dependenceInfo);
                }
            }
            else
            {
                _FieldsDependence.Add(ownField, dependenceInfo);
            }
        }

        /// <summary>
        /// Является ли данное поле унаследованным или индивидуальным
        /// </summary>
        /// <param name="fieldDescription">Описание поля</param>
        /// <returns>Если атрибут пользовательский - правда,иначе - ложь</returns>
        public bool IsFieldCustom(DocumentTypeFieldDescription fieldDescription)
        {
            // Returns false when nothing is stored. For a field that is not a key, the dictionary
            // indexer throws KeyNotFoundException.
            if (_DTFDsToDGVRs.Count <= 0)
            {
                return false;
            }
            return _DTFDsToDGVRs[fieldDescription].Custom;
        }

        /// <summary>
        /// Существует ли в пределах словаря такое поле
        /// </summary>
        /// <param name="fieldDescription"></param>
        /// <returns></returns>
        public DocumentTypeFieldDescription IsFieldExist(DocumentTypeFieldDescription fieldDescription)
        {
            if (_DTFDsToDGVRs.Count <= 0)
            {
                return null;
            }

            // The property tag must match in both modes. TemplateField mode then compares display
            // names, other modes compare Name. The first match in enumeration order is returned,
            // or null.
            bool templateMode = Mode == WorkMode.TemplateField;
            for (int i = 0; i < _DTFDsToDGVRs.Count; i++)
            {
                if (PropTag.Equals(_DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription.Tag,
                                   fieldDescription.AttributeDescription.Tag))
                {
                    if (templateMode
                            ? _DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription.DisplayName ==
                              fieldDescription.AttributeDescription.DisplayName
                            : _DTFDsToDGVRs.ElementAt(i).Key.AttributeDescription.Name ==
                              fieldDescription.AttributeDescription.Name)
                    {
                        return _DTFDsToDGVRs.ElementAt(i).Key;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Удаляются выделенные поля
        /// </summary> 
        /// <param name="fieldsDescription">Удалить массив полей</param>
        public void RemoveFields(DocumentTypeFieldDescription[] fieldsDescription)
        {
            // A null array throws NullReferenceException; otherwise RemoveField is called for each
            // element from last to first.
            if (fieldsDescription.Length == 0)
            {
                return;
            }

            for (int i = fieldsDescription.Length - 1; i >= 0; i--)
            {
                RemoveField(fieldsDescription[i]);
            }
        }

        /// <summary>
        /// Удаление поля
        /// </summary>
        /// <param name="fieldDescription">Удаляемое описание поля</param>
        public void RemoveField(DocumentTypeFieldDescription fieldDescription)
        {
            // Separates stored fields from fields known only inside a dependence chain.
            if (_DTFDsToDGVRs.ContainsKey(fieldDescription))
            {// po etim danim mojna opredelit takoj objekt est v pole ili net
                // The row is dropped only for a custom field with no dependence to fall back to,
                // or for an inherited field while hidden fields are not shown. In the other cases
                // the row is reused below.
                if (_DTFDsToDGVRs[fieldDescription].DGVR != null
                    && ((IsFieldCustom(fieldDescription) && !_FieldsDependence.ContainsKey(fieldDescription))
                        || (!IsFieldCustom(fieldDescription) && !ShowHidden)))
                {
                    Rows.Remove(_DTFDsToDGVRs[fieldDescription].DGVR);
                    _DTFDsToDGVRs[fieldDescription].DGVR.Dispose();
                    _DTFDsToDGVRs[fieldDescription].DGVR = null;
                }

                // Removing an inherited field does not forget it. A hidden copy with default OIDs,
                // marked custom, takes its key and records the removed field as its dependence.
                if (!IsFieldCustom(fieldDescription))
                {
                    var hiddenDescription = new DocumentTypeFieldDescription(fieldDescription);
                    hiddenDescription.AttributeDescription.AttributeOID = default(OID);
                    hiddenDescription.AttributeDescription.ParentCategoryOID = default(OID);
                    hiddenDescription.AttributeDescription2.Hidden = true;

                    // The entry that depended on the removed field is repointed to the hidden
                    // copy.
                    if (_FieldsDependence.ContainsKey(fieldDescription))
                    {// menyaem dependence esli inherited pole bilo na nado
                        var fieldForReplaceDependence = GetKeyByValueFromDependenceDic(fieldDescription);
                        if (fieldForReplaceDependence != null)
                        {
                            _FieldsDependence[fieldForReplaceDependence] = new DependenceInfo(hiddenDescription, true);
                        }
                    }

                    var ownDependence = new DependenceInfo(fieldDescription, _DTFDsToDGVRs[fieldDescription].Custom);

                    _FieldsDependence.Add(hiddenDescription, ownDependence);

                    if (_DTFDsToDGVRs[fieldDescription].DGVR != null)
                    {
                        SetColorSchemaForRow(_DTFDsToDGVRs[fieldDescription].DGVR, FieldType.Inherited);
                    }

                    // FieldInfo is a reference type, since its members are assigned through the
                    // dictionary indexer. When hidden fields are shown, the same object, row
                    // included, moves to the hidden copy, and setting Custom changes it; otherwise
                    // a fresh FieldInfo is used.
                    var createFieldInfo = new FieldInfo();
                    if (_ShowHidden)
                    {
                        createFieldInfo = _DTFDsToDGVRs[fieldDescription];
                    }
                    createFieldInfo.Custom = true;

                    _DTFDsToDGVRs.Remove(fieldDescription);
                    _DTFDsToDGVRs.Add(hiddenDescription, createFieldInfo);

                    return;
                }
                // A custom field that covered another field restores it. The dependence is
                // removed, and the covered field takes back the key with its original custom flag.
                if (_FieldsDependence.ContainsKey(fieldDescription))
                {
                    var oldDependence = _FieldsDependence[fieldDescription];
                    _FieldsDependence.Remove(fieldDescription);

                    if (_DTFDsToDGVRs[fieldDescription].DGVR != null)
                    {
                        SetColorSchemaForRow(_DTFDsToDGVRs[fieldDescription].DGVR,
                                     oldDependence.Custom
                                        ? FieldType.Custom
                                        : FieldType.Inherited);
                    }

                    var createFieldInfo = new FieldInfo();
                    // The shared FieldInfo and row are kept when the restored field is visible or
                    // hidden fields are shown. A hidden restored field while hidden ones are not
                    // shown loses the row instead.
                    if ((_ShowHidden && oldDependence.DocTypeFieldDesc.AttributeDescription2.Hidden)
                        || (!oldDependence.DocTypeFieldDesc.AttributeDescription2.Hidden))
                    {
                        createFieldInfo = _DTFDsToDGVRs[fieldDescription];
                    }

                    if (oldDependence.DocTypeFieldDesc.AttributeDescription2.Hidden
                        && !_ShowHidden
                        && _DTFDsToDGVRs[fieldDescription].DGVR != null)
                    {
                        Rows.Remove(_DTFDsToDGVRs[fieldDescription].DGVR);
                        _DTFDsToDGVRs[fieldDescription].DGVR.Dispose();
                        _DTFDsToDGVRs[fieldDescription].DGVR = null;
                        createFieldInfo.DGVR = null;
                    }

                    createFieldInfo.Custom = oldDependence.Custom;

                    _DTFDsToDGVRs.Remove(fieldDescription);
                    _DTFDsToDGVRs.Add(oldDependence.DocTypeFieldDesc, createFieldInfo);
                }
                else
                {
                    // A custom field with no dependence is simply forgotten; its row was already
                    // removed above.
                    _DTFDsToDGVRs.Remove(fieldDescription);
                }
            }
            else
            {
                // A field that is not stored may still sit inside a dependence chain.
                // ContainsValue relies on DependenceInfo's equality to find it.
                var dependenceInfo = new DependenceInfo(fieldDescription);
                if (_FieldsDependence.ContainsValue(dependenceInfo))
                {
                    // With the custom flag set, the field is spliced out: the entry pointing at it
                    // takes the field's own dependence, and the field's entry is removed.
                    if (dependenceInfo.Custom)
                    {
                        var fieldForReplaceDependence = GetKeyByValueFromDependenceDic(fieldDescription);
                        if (fieldForReplaceDependence != null)
                        {
                            _FieldsDependence[fieldForReplaceDependence] = _FieldsDependence[fieldDescription];
                        }
                        _FieldsDependence.Remove(fieldDescription);
                    }
                    else
                    {
                        // Otherwise a hidden copy with default OIDs takes the field's place in the
                        // chain and records the field as its own dependence.
                        var hiddenDescription = new DocumentTypeFieldDescription(fieldDescription);
                        hiddenDescription.AttributeDescription.AttributeOID = default(OID);
                        hiddenDescription.AttributeDescription.ParentCategoryOID = default(OID);
                        hiddenDescription.AttributeDescription2.Hidden = true;
                        var fieldForReplaceDependence = GetKeyByValueFromDependenceDic(fieldDescription);
                        if (fieldForReplaceDependence != null)
                        {
                            _FieldsDependence[fieldForReplaceDependence] = new DependenceInfo(hiddenDescription, true);
                        }
                        _FieldsDependence.Add(hiddenDescription, new DependenceInfo(fieldDescription, dependenceInfo.Custom));
                    }
                }
            }
        }

        /// <summary>
        /// Поиск и изменение поля
        /// </summary>
        /// <param name="value">Новое значение поля</param>
        public void EditField(DocumentTypeFieldDescription value)
        {
            // Unlike AddField, the stored field is found by OID. Nothing happens when none is
            // stored or when both attribute descriptions compare equal.
            var storedField = GetFieldWithOID(value.AttributeDescription.AttributeOID);

            if (storedField == null
                    || (storedField.AttributeDescription == value.AttributeDescription
                        && storedField.AttributeDescription2.Equals(value.AttributeDescription2)))
            {
                return;
            }

            // The edited description is added with a new FieldInfo that shares the row and custom
            // flag; the old key is removed only at the end.
            _DTFDsToDGVRs.Add(value, new FieldInfo(_DTFDsToDGVRs[storedField].DGVR,
                _DTFDsToDGVRs[storedField].Custom));

            if (_DTFDsToDGVRs[storedField].DGVR != null)
            {
                // A field that becomes hidden while hidden fields are not shown loses its row.
                // Both FieldInfo objects must drop the reference, since they are separate objects
                // pointing at the same row.
                if (value.AttributeDescription2.Hidden
                    && !_ShowHidden)
                {
                    Rows.Remove(_DTFDsToDGVRs[storedField].DGVR);
                    _DTFDsToDGVRs[storedField].DGVR.Dispose();
                    _DTFDsToDGVRs[storedField].DGVR = null;
                    _DTFDsToDGVRs[value].DGVR = null;
                }
                else
                {
                    // Otherwise all four cells, including required, are rewritten by position.
                    _DTFDsToDGVRs[storedField].DGVR.Cells[0].Value = value.AttributeDescription.DisplayName;
                    _DTFDsToDGVRs[storedField].DGVR.Cells[1].Value = value.AttributeDescription.Description;
                    _DTFDsToDGVRs[storedField].DGVR.Cells[2].Value = _GetFieldType(value.AttributeDescription);
                    _DTFDsToDGVRs[storedField].DGVR.Cells[3].Value = value.AttributeDescription2.ValueRequired;
                }
            }
            else
            {
                // A field that had no row gets one if it is now visible or hidden fields are
                // shown.
                if ((value.AttributeDescription2.Hidden && _ShowHidden)
                    || (!value.AttributeDescription2.Hidden))
                {
                    var index = Rows.Add(new object[] { value.AttributeDescription.DisplayName,
                                                        value.AttributeDescription.Description, 
                                                        _GetFieldType(value.AttributeDescription),
                                                        value.AttributeDescription2.ValueRequired});
                    _DTFDsToDGVRs[value].DGVR = Rows[index];
                }
            }

            // The row is recolored because the edited field may have gained a row or may now have
            // hidden status.
            if (_DTFDsToDGVRs[value].DGVR != null)
            {
                SetColorSchemaForRow(_DTFDsToDGVRs[value].DGVR, _DTFDsToDGVRs[value].Custom
                                                        ? FieldType.Custom
                                                        : FieldType.Inherited);
            }

            // Dependence entries move from the old description to the edited one, and the entry
            // pointing at it is repointed.
            if (_FieldsDependence.ContainsKey(storedField))
            {// zamenaem pole v dependenceinfo na dependence
                var ownDocTypeFieldDescription = GetKeyByValueFromDependenceDic(storedField);
                if (ownDocTypeFieldDescription != null)
                {
                    _FieldsDependence[ownDocTypeFieldDescription].DocTypeFieldDesc = value;
                }

                _FieldsDependence.Add(value, _FieldsDependence[storedField]);
                _FieldsDependence.Remove(storedField);
            }
            _DTFDsToDGVRs.Remove(storedField);
        }

        /// <summary>
        /// Событие, когда добавляется строка
        /// </summary>
        /// <param name="e">Параметры</param> 
        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            // Runs for both Rows.Add and Rows.Insert and disables the required checkbox in cell 3
            // of the row at e.RowIndex. Each add in this class inserts a single row; a cell of
            // another type makes the cast null and nothing changes.
            var requiredCell = Rows[e.RowIndex].Cells[3] as DataGridViewDisableCheckBoxCell;
            if (requiredCell != null)
            {
                requiredCell.Enabled = false;
            }

            base.OnRowsAdded(e);
        }

        /// <summary>
        /// Поиск поля по OID
        /// </summary>
        /// <param name="fieldOid">OID поля</param>
        /// <returns>Найденное поле</returns>
        private DocumentTypeFieldDescription GetFieldWithOID(OID fieldOid)
        {
            // Returns the first stored key whose OID IsEquals the argument, or null.
            if (_DTFDsToDGVRs == null || _DTFDsToDGVRs.Count <= 0)
            {
                return null;
            }

            foreach (var documentTypeFieldDescription in _DTFDsToDGVRs.Keys)
            {
                if (documentTypeFieldDescription.AttributeDescription.AttributeOID.IsEquals(fieldOid))
                {
                    return documentTypeFieldDescription;
                }
            }

            return null;
        }

        /// <summary>
        /// Метод возвращает ключ по значению в dependence словаре
        /// </summary>
        /// <param name="value">Значение</param> 
        /// <returns>Ключ</returns> 
        private DocumentTypeFieldDescription GetKeyByValueFromDependenceDic(DocumentTypeFieldDescription value)
        {
            // Linear search that compares with == and returns the first key whose dependence
            // points at value, or null when none does.
            if (_FieldsDependence.Count <= 0)
            {
                return null;
            }

            for (int i = 0; i < _FieldsDependence.Count; i++)
            {
                if (_FieldsDependence.ElementAt(i).Value.DocTypeFieldDesc == value)
                {
                    return _FieldsDependence.ElementAt(i).Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Выделение полей
        /// </summary>
        /// <param name="fieldsDescription">Выделяемые поля</param>
        public void SelectFields(DocumentTypeFieldDescription[] fieldsDescription)
        {
            // A null array throws NullReferenceException. Each field is added to the current
            // selection, which is not cleared first.
            if (fieldsDescription.Length == 0)
            {
                return;
            }

            foreach (var fieldDescription in fieldsDescription)
            {
                SelectField(fieldDescription);
            }
        }

        /// <summary>
        /// Выделение поля
        /// </summary> 
        /// <param name="fieldDescription">Выделяемое поле</param>
        public void SelectField(DocumentTypeFieldDescription fieldDescription)
        {
            // Null fields, unknown fields and fields without a row (hidden and not shown) are
            // ignored.
            if (fieldDescription == null || !_DTFDsToDGVRs.ContainsKey(fieldDescription))
            {
                return;
            }

            if (_DTFDsToDGVRs[fieldDescription].DGVR != null)
            {
                _DTFDsToDGVRs[fieldDescription].DGVR.Selected = true;
            }
        }

        /// <summary>
        /// Снятие выделения со всех полей
        /// </summary>
        public void DeselectAllFields()
        {
            // Clears the Selected flag of every row one by one.
            if (Rows.Count <= 0)
            {
                return;
            }

            foreach (DataGridViewRow row in Rows)
            {
                row.Selected = false;
            }
        }

        /// <summary>
        /// Получить описания полей по строкам DataGridView
        /// </summary>
        /// <param name="dataGridViewRows">Ассоциированные</param> 
        /// <returns>Описание поля</returns>
        public DocumentTypeFieldDescription[] GetFieldsDescriptionAssocWithRows(DataGridViewRow[] dataGridViewRows)
        {
            // An empty input returns null rather than an empty array. Rows not found in the
            // dictionary produce null entries, so the result keeps the input's length and order.
            if (dataGridViewRows.Length == 0)
            {
                return null;
            }

            var documentTypeFieldDescriptions = new List<DocumentTypeFieldDescription>();

            for (int i = 0; i < dataGridViewRows.Length; i++)
            {
                documentTypeFieldDescriptions.Add(GetFieldDescriptionAssocWithRow(dataGridViewRows[i]));
            }

            return documentTypeFieldDescriptions.ToArray();
        }

        /// <summary>
        /// Получить описание поля по строке DataGridView
        /// </summary> 
        /// <param name="dataGridViewRow">Ассоциированное</param> 
        /// <returns>Описание поля</returns>
        public DocumentTypeFieldDescription GetFieldDescriptionAssocWithRow(DataGridViewRow dataGridViewRow)
        {
            // Finds the field by comparing row references across all entries, so a row whose entry
            // was re-keyed still maps to the current key.
            if (_DTFDsToDGVRs.Count <= 0 || dataGridViewRow == null)
            {// pusto
                return null;
            }

            for (int i = 0; i < _DTFDsToDGVRs.Count; i++)
            {
                if (_DTFDsToDGVRs.ElementAt(i).Value.DGVR == dataGridViewRow)
                {
                    return _DTFDsToDGVRs.ElementAt(i).Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Установка цветовой схемы для строки
        /// </summary>
        private void SetColorSchemaForRow(DataGridViewRow dataGridViewRow, FieldType fieldType)
        {
            if (dataGridViewRow == null)
            {
                return;
            }

            // In OnlyHidden mode every row is drawn with custom colors, whatever its custom flag.
            if (Mode == WorkMode.OnlyHidden)
            {
                fieldType = FieldType.Custom;
            }

            switch (fieldType)
            {
                case FieldType.Custom:
                    dataGridViewRow.DefaultCellStyle.ForeColor = _CustomFieldColor;
                    dataGridViewRow.DefaultCellStyle.BackColor = _CustomFieldBackColor;
                    break;
                case FieldType.Inherited:
                    dataGridViewRow.DefaultCellStyle.ForeColor = _InheritedFieldColor;
                    dataGridViewRow.DefaultCellStyle.BackColor = _InheritedFieldBackColor;
                    break;
            }
        }

        /// <summary>
        /// Получить тип елемента ввода из типа данных
        /// </summary>
        /// <param name="attributeDescription">описание атрибута</param> 
        /// <returns>Тип элемента ввода</returns>
        private string _GetFieldType(AttributeDescription attributeDescription)
        {
            // Turns the attribute format into a field type using the session, then into display
            // text. AddField also compares this text to decide whether a row's cells need
            // rewriting.
            return TypeSettingsHelper.FieldTypeToString(
                TypeSettingsHelper.FormatToFieldType(_JalmeZoSession ,attributeDescription));
        }

        /// <summary>
        /// Есть ли ссылка на другой атрибут в коллекции
        /// </summary>
        /// <param name="attributeOID">OID атрибута</param>
        /// <returns>Есть ли атрибут</returns>
        public bool ExistAttributeInGrid(OID attributeOID)
        {
            // Checks every stored field, including hidden ones without a row. Dependence entries
            // are not examined.
            if (_DTFDsToDGVRs.Count <= 0)
            {
                return false;
            }
            foreach (var documentTypeFieldDescription in _DTFDsToDGVRs)
            {
                if (attributeOID.IsEquals(documentTypeFieldDescription.Key.AttributeDescription.AttributeOID))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
