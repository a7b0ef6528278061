/*
 * Edits one element of a dictionary keyed by department. The form binds a department picker to the
 * element's Department attribute and mirrors the chosen department's full path into the
 * display-name box. It refuses to save when no department is picked, or when another element under
 * the same parent dictionary already holds that department. ActivateRoutine loads the stored value
 * into the picker before base activation runs. The value-changed handler, attached in
 * _AdviceOnEvents and detached in _UnadviceFromEvents, writes each picked department into the
 * object through ProcessValueChanged, while CanSave reports its checks through the shared error
 * provider that Shutdown clears.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;
using static Dravodor.JalmeZo.ExternalModules.Request.Schema.DictionaryRoutesDepartments;

namespace Dravodor.JalmeZo.Request.Plugin.DepartmentRoutes
{
    /// <summary>
    /// Форма элемента справочника "Автоматические маршруты".
    /// </summary>
    public partial class RoutesDepartmentsForm : DictionaryDocumentForm
    {
        /// <summary>
        /// Название формы.
        /// </summary>
        protected override string FormUniqueName 
        {
            get { return RoutesDepartmentsFormInfo.UniqueName; }
        }

        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        public RoutesDepartmentsForm()
        {
            // InitializeComponent must run first, since it creates the picker that the next lines
            // configure.
            InitializeComponent();

            // всегда цикл в Рекурсивном справочнике имеет рекурсию
            this._ObjectReferenceValueEditorControl_Department.DictionaryContainerContents = global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag;
            this._ObjectReferenceValueEditorControl_Department.DictionaryContainerHierarchy = global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag;
            // Contents and hierarchy both point at the same Departments attribute, and the query
            // is marked recursive, so the picker reads departments through that attribute at
            // nested levels too, not only the top one.
            this._ObjectReferenceValueEditorControl_Department.RecursiveDictionaryQuery = true;
        }

        /// <summary>
        /// Доступность для сохранения.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // Clearing first removes icons left by an earlier check, so only the current
                // failure is shown.
                this._ErrorProvider.Clear();

                // Проверяем:
                // Отдел должен быть указан
                if (!(this._ObjectReferenceValueEditorControl_Department.Value is DS.OID))
                {
                    // A negative icon padding draws the error icon inside the picker's right edge
                    // instead of beside it.
                    this._ErrorProvider.SetIconPadding(this._ObjectReferenceValueEditorControl_Department, -24);
                    this._ErrorProvider.SetError(this._ObjectReferenceValueEditorControl_Department, Resources.NeedFillDepartment);
                    return false;
                }

                // The duplicate lookup is a server query and runs only when the form reports
                // unsaved changes; an unchanged element skips it.
                if (Dirty)
                {
                    var department = (DS.OID) this._ObjectReferenceValueEditorControl_Department.Value;
                    if (this._FindInDictionaryValue(department))
                    {
                        this._ErrorProvider.SetIconPadding(this._ObjectReferenceValueEditorControl_Department, -24);
                        this._ErrorProvider.SetError(this._ObjectReferenceValueEditorControl_Department, 
                                                     Resources.DepartmentAlreadySelected);
                        return false;
                    }
                }

                // Once both department checks pass, the base form's own save conditions still
                // decide.
                return base.CanSave;
            }
        }

        /// <summary>
        /// Отдел уже присутствует в справочнике.
        /// </summary>
        private bool _FindInDictionaryValue(DS.OID departmentOID)
        {
            // For a new element the parent comes from the holder's Parent; for a stored one it is
            // looked up by the element's Id. Example: editing stored element E with department D
            // gives found = [E], the element itself is skipped and the result is false; if element
            // F also holds D, found = [E, F] and the result is true.
            DS.OID parentOID = IsNew
                                ? ObjectHolder.Parent.Id
                                : ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(ObjectHolder.Id);

            // Finds the route elements under that dictionary whose Department equals the given
            // OID.
            DS.OID[] found =
                ObjectHolder.Session.ObjectDataManager.GetChildren(
                    new[] { parentOID },
                    new[] { global::Dravodor.JalmeZo.ExternalModules.Request.Schema.DictionaryRoutesDepartments.Attributes.RoutesDepartments.Tag },
                    new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
                                                                                {
                                                                                    new PropertyRestrictionHelper(
                                                                                        global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RoutesDepartments.Attributes.Department.Tag,
                                                                                        departmentOID, DS.relopEQ.ConstVal),
                                                                                })
                        .GetTableRestriction(),
                    true);

            // The element being edited is not counted when it is already stored with this department.
            return found != null && System.Array.Exists(found, oid => !DS.OIDExtensions.IsEquals(oid, ObjectHolder.Id));
        }

        /// <summary>Выполнение подготовки формы к ее активации.</summary>
        protected override void ActivateRoutine()
        {
            // The cast with "as" leaves the picker's Attribute untouched when the category gives
            // no matching description.
            var attributeObjectDescriptor =
                this.ObjectHolder.Category[global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RoutesDepartments.Attributes.Department.Tag] as IAttributeDescriptionHolder;
            if (attributeObjectDescriptor != null)
            {
                _ObjectReferenceValueEditorControl_Department.Attribute = attributeObjectDescriptor;
            }

            // When the attribute is absent, the picker is set to null so it is emptied rather than
            // keeping an earlier value.
            if (this.ObjectHolder[global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RoutesDepartments.Attributes.Department.Tag].Exists)
            {
                _ObjectReferenceValueEditorControl_Department.Value = this.ObjectHolder[global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RoutesDepartments.Attributes.Department.Tag].OID;
            }
            else
            {
                _ObjectReferenceValueEditorControl_Department.Value = null;
            }

            // Base activation runs only after the picker already holds the stored value.
            base.ActivateRoutine();
        }

        /// <summary>
        /// Завершение работы формы.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            // Errors are cleared after base shutdown, so no icon remains on the closed form.
            this._ErrorProvider.Clear();
        }

        #region События и методы регистрации обработчиков событий на контролах формы.

        /// <summary>
        /// Присоединить обрабочики событий на контролах формы.
        /// </summary>
        protected override void _AdviceOnEvents()
        {
            base._AdviceOnEvents();

            this._ObjectReferenceValueEditorControl_Department.OnValueChanged +=
                new System.EventHandler(this._ObjectReferenceValueEditorControl_Department_OnValueChanged);
        }

        /// <summary>
        /// Отсоединить обработчики событий на контролах формы.
        /// </summary>
        protected override void _UnadviceFromEvents()
        {
            base._UnadviceFromEvents();

            // Removing a new delegate works because delegates compare equal by target and method,
            // so this detaches the handler attached in _AdviceOnEvents.
            this._ObjectReferenceValueEditorControl_Department.OnValueChanged -=
                new System.EventHandler(this._ObjectReferenceValueEditorControl_Department_OnValueChanged);
        }
        #endregion

        #region Методы получения сязянных с ними значений.
        /// <summary>
        /// Получить текущее значение атрибута "Отдел" объекта.
        /// </summary>
        /// <returns>значение атрибута "Отдел" объекта.</returns>
        private DS.OID _GetCurentDepartmentValue()
        {
            // A missing attribute yields default(DS.OID), which the value-changed handler passes
            // on as the old value.
            if (this.ObjectHolder[global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RoutesDepartments.Attributes.Department.Tag].Exists)
                return this.ObjectHolder[global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RoutesDepartments.Attributes.Department.Tag].OID;
            else return default(DS.OID);
        }
        #endregion

        /// <summary>
        /// Событие. Изменено значение отдела.
        /// </summary>
        private void _ObjectReferenceValueEditorControl_Department_OnValueChanged(object sender, System.EventArgs e)
        {
            // Only an OID is written to the object; any other value, such as null after clearing,
            // leaves the attribute unchanged and just empties the display name.
            if (this._ObjectReferenceValueEditorControl_Department.Value is DS.OID)
            {
                var departmentOID = ((DS.OID)this._ObjectReferenceValueEditorControl_Department.Value);

                // The old value is read from the object before the new one is written, so
                // ProcessValueChanged receives both.
                this.ProcessValueChanged<DS.OID>(global::Dravodor.JalmeZo.ExternalModules.Request.Schema.RoutesDepartments.Attributes.Department.Tag,
                                             _GetCurentDepartmentValue(),
                                             departmentOID);

                // GetFullDepartmentName joins the department's name with those of its department
                // ancestors using backslashes, for example "Head office\Sales".
                this._TextBox_DisplayName.Text = RequestHelper.GetFullDepartmentName(ObjectHolder.Session, departmentOID);

            }
            else
            {
                this._TextBox_DisplayName.Text = string.Empty;
            }
        }
    }
}
