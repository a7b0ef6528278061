/*
 * Provides two pieces of an in-place properties view for nomenclature records.
 * EntryInplacePhantomFormInfo tells the host which form to create, for which category, and which
 * actions to offer. NomenclatureInplaceForm fills its controls from the object holder in
 * ActivateRoutine. It then pushes each control edit back through the base Process*ValueChanged
 * helpers. CanSave re-validates the name (must be non-empty and unique among siblings), the index
 * (must be non-empty) and the begin/end date order, using one shared ErrorProvider. Change
 * handlers are attached only by _AdviseOnValuesChanged and detached in Shutdown, so control edits
 * reach the holder only between those calls.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    /// <summary>
    /// Информация о действиях и форме.
    /// </summary>
    public class EntryInplacePhantomFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region Implementation of IFormInfo

        /// <summary>
        /// Вид формы.
        /// </summary>
        public FormContext Context
        {
            // The two flags are combined with bitwise OR, so the form reports both the hidden and
            // the in-place kinds at once.
            get
            {
                // form-object
                return FormContext.Hidden | FormContext.Inplace;
            }
        }

        /// <summary>
        /// Приоритет формы.
        /// </summary>
        public FormPriority Priority
        {
            // A fixed value; the instance carries no state that could change it.
            get
            {
                // default priority
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Создать экземпляр формы.
        /// </summary>
        /// <returns>
        /// Экземпляр формы <see cref="IForm"/>.
        /// </returns>
        public IForm CreateInstance()
        {
            // Each call builds a fresh form, so callers own the returned instance and nothing is
            // shared between calls.
            return new EntryInplacePhantomForm();
        }
        
        /// <summary>
        /// Создать копию объекта информации о форме.
        /// <para>Используется для объединения информации о настройках окон.</para>
        /// </summary>
        /// <remarks>
        /// Не предусмотрено для данной реализации.
        /// </remarks>
        /// <returns>
        /// Копия объекта <see cref="EntryInplacePhantomFormInfo"/>.
        /// </returns>
        public IFormInfo Clone()
        {
            // not applicable
            return null;
        }
        
        /// <summary>
        /// Иконка в формате <see cref="Image"/>.
        /// </summary>
        public Image Icon
        {
            get
            {
                // No icon is supplied, so hosts receive null rather than an empty image.
                return null;
            }
        }
        #endregion
        #region Implementation of IExtensionContextInfo

        /// <summary>
        /// Уникальное имя.
        /// </summary>
        public static readonly string UniqueName = "EntryInplacePhantomForm_00000004E5D5CE4AAB4347B1BCB9D53ED6F0A9DC";

        /// <summary>
        /// Уникальное имя.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get
            {
                // The explicit interface member forwards to the static field, so the same
                // identifier is reachable with or without an instance.
                return UniqueName;
            }
        }

        /// <summary>
        /// Имя контекста.
        /// </summary>
        public string Name
        {
            // Returns an empty string, not null, so callers can use the value without a null
            // check.
            get
            {
                // no info
                return string.Empty;
            }
        }

        /// <summary>
        /// Описание контекста.
        /// </summary>
        public string Description
        {
            get
            {
                // no info
                return string.Empty;
            }
        }

        /// <summary>
        /// Категории объектов, к которым подключаются действия.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // A new one-element array is built on each read, so a caller that modifies it does
                // not affect later reads.
                return new[] { "JalmeZo.Business logic.Nomenclature.Record" };
            }
        }

        /// <summary>
        /// The category name argument is ignored and the result is null for every category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // empty result - no handlers
            return null;
        }

        #endregion

        #region Implementation of ICommandsInfo

        /// <summary>
        /// Информация о действиях.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                // creating actions
                var result = new System.Collections.Generic.List<IActionInfo>();
                // The base control's standard actions come first, so the extra action always
                // follows them in the returned array.
                result.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);
                // The custom delete-from-folder action takes its text, description and image from
                // resources and is placed under the standard File menu.
                var actionDeleteDocInFolder =
                    new ActionInfo(
                        ActionNames.ActionDeleteDocumentInFolder
                        , Resources.ActionDeleteDocumentInFolder_Text
                        , Resources.ActionDeleteDocumentInFolder_Description
                        , Resources.image_folder_document_delete
                        , -1
                        , ToolStripItemDisplayStyle.ImageAndText
                        , true
                        , StandardMenuNames.MenuItemFile
                        , null
                        , true
                        , Shortcut.None, -1);

                // The action is appended on every read of the property, because the list is
                // rebuilt each time rather than cached.
                result.Add(actionDeleteDocInFolder);

                // Converting to an array gives the caller a snapshot independent of the local
                // list.
                return result.ToArray();
            }
        }
        #endregion
    }


    /// <summary>
    /// Представление записи номенклатуры.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class NomenclatureInplaceForm : BasePropertiesControl
    {

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static string UniqueName = typeof(NomenclatureInplaceForm).FullName;
        /// <summary>
        /// One provider serves every validated control on the form; errors are set and cleared per
        /// control, and the provider is disposed with the form.
        /// </summary>
        private ErrorProvider _ErrorProviderForm = new ErrorProvider();

        /// <summary>
        /// Конструктор.
        /// </summary>
        public NomenclatureInplaceForm()
        {
            // Builds and lays out all child controls; no change handlers are attached here, so
            // nothing is pushed to the object until activation.
            InitializeComponent();
        }

        #region запрет удаления
        /// <summary>
        /// Массив имен действий, которые следует скрыть.
        /// </summary>
        /// <remarks>
        /// Наследникам следует перекрывать для необходимости.
        /// </remarks>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                // Hiding the standard delete-object action means this view offers no generic
                // delete of the record.
                return new[] { StandardActionNames.ActionDeleteObject };
            }
        }
        #endregion
     
        #region Implementation of PropertyControlHost
        /// <summary>
        /// Уникальное имя формы (для сохранения их состояний).
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                // The type's full name serves as the key, so the saved state follows the class
                // name if it is renamed or moved.
                return UniqueName;
            }
        }

        /// <summary>
        /// True means the date range is acceptable. ActivateRoutine and both date handlers
        /// recompute it, and CanSave refuses to save while it is false.
        /// </summary>
        public bool _ErrorDateBeginDateEnd { get; set; }

        /// <summary>
        /// Возможность сохранения.
        /// </summary>
        public override bool CanSave
        {
            get
            {

                // Before activation the controls hold no loaded values, so no validation runs and
                // saving is not blocked.
                if (!Activated)
                {
                    return true;
                }

                // The date check runs first; when it fails, neither the name nor the index is
                // normalized or checked.
                if (!_ErrorDateBeginDateEnd)
                   return false;
                else
                {
                    // The && short-circuits, so the index is checked only when the name passes.
                    // Both checks rewrite the text boxes and update error icons, so reading
                    // CanSave has visible side effects, and the name check may query the server.
                    if (StatusCanSave(_TextBoxName) && StatusCanSaveIndex(_TextBoxIndex))
                        return base.CanSave;
                    else
                        return false;
                }
            }
        }
        #region работа с именем
        /// <summary>
        /// Returns how many sibling entries already carry the typed name, or 0. Example: renaming
        /// to a name two siblings share returns 2.
        /// </summary>
        private int WhereThereSuchName()
        {
            
            // When the text equals the current display name, the query is skipped, so an unchanged
            // name never counts the record against itself.
            if (_TextBoxName.Text != ObjectHolder.DisplayName)
            {
               // Проводим проверку уникальности имени
                var parentHolder = ObjectHolder.Parent;
                // The cast throws InvalidCastException if the holder does not implement
                // ISessionHolder; the parent is also expected to be non-null on the next line.
                var connection = ((ISessionHolder)ObjectHolder).Session;

              // Counts the parent's children under the Folders attribute whose DisplayName equals
              // the typed text, using an equality relation in the restriction.
              var countOfEqualsFolders = connection.ObjectDataManager.GetChildrenCount(parentHolder.Id, Folder.Attributes.Folders.Tag,
                  new TableRestrictionHelper(0,
                      new PropertyRestrictionHelper(PropertyTags.DisplayName, _TextBoxName.Text, DS.relopEQ.ConstVal)).GetTableRestriction());

                    
                    // Any positive count is returned as-is; callers only test it against zero.
                    if (countOfEqualsFolders > 0)
                    {
                     return countOfEqualsFolders;

                    }
            }
            // Reached both when the name is unchanged and when no sibling matches.
            return 0;
        }
        /// <summary>
        /// Обработка интерфейса на сохранение наименования
        /// </summary>
        private bool StatusCanSave(TextBox errorTextBox)
        {
        // Writing Text back raises TextChanged when the trimmed value differs. Once handlers are
        // attached, the trimmed name therefore also reaches the object.
        errorTextBox.Text = errorTextBox.Text.Trim();
             var builder = new StringBuilder(errorTextBox.Text);
            // Collapses runs of spaces to one. Example: "a   b" removes index 2 twice, stepping
            // back each time, giving "a b". Only the space character is handled; tabs and other
            // whitespace are left alone.
            for (var for1 = 1; for1 < builder.Length; for1++)
            {
                if (builder[for1] == ' ' && builder[for1 - 1] == ' ')
                {
                    builder.Remove(for1, 1);
                    // Stepping the index back re-tests the same position after the removal shifts
                    // the next character into it.
                    for1--;
                }
            }
            // A second write may raise TextChanged again when collapsing changed the text.
            errorTextBox.Text = builder.ToString();
          // The emptiness test runs after trimming and collapsing, so a name of only spaces counts
          // as empty.
          if(errorTextBox.TextLength == 0)
            {
                // The error stays on the control until a later successful check clears it or
                // Shutdown runs.
                _ErrorProviderForm.SetError(errorTextBox, Resources.ErrorName);
               // Если имя пустое 
                return false;
            }
            else if (WhereThereSuchName() > 0)

            {
                // Uniqueness is checked only for non-empty names; the server query comes after the
                // cheap emptiness test.
                _ErrorProviderForm.SetError(errorTextBox, Resources.NameIsSuch);
                // Если имя не уникальное
                return false;
            }
        else
            {
                // An empty message removes any earlier error icon from the name box.
                _ErrorProviderForm.SetError(errorTextBox, String.Empty);
                return true; // Все хорошо и можно сохранять
            }
        }
        #endregion

        #region работа с индексом
        /// <summary>
        /// Обработка интерфейса на сохранение индекса
        /// </summary>
        private bool StatusCanSaveIndex(TextBox errorTextBox)
        {
            // Same trimming and space collapsing as for the name; writing Text can raise
            // TextChanged for the index when handlers are attached.
            errorTextBox.Text = errorTextBox.Text.Trim();
            var builder = new StringBuilder(errorTextBox.Text);
            for (var for1 = 1; for1 < builder.Length; for1++)
            {
                if (builder[for1] == ' ' && builder[for1 - 1] == ' ')
                {
                    builder.Remove(for1, 1);
                    for1--;
                }
            }
            errorTextBox.Text = builder.ToString();
            if (errorTextBox.TextLength == 0)
            {
                // A negative padding draws the error icon partly over the text box.
                _ErrorProviderForm.SetIconPadding(errorTextBox, -30);
                _ErrorProviderForm.SetError(errorTextBox, Resources.ErrorIndex);
                // Если индекс пустой 
                return false;
            }
            else
            {
                // The index needs only to be non-empty; no uniqueness check is made for it.
                _ErrorProviderForm.SetError(errorTextBox, String.Empty);
                return true; // Все хорошо и можно сохранять
            }
        }
        #endregion

        /// <summary>
        /// Активация представления элемента и загрузка информации.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // The base activation runs first, so ObjectHolder, IsNew and DisplayName are available
            // for the steps below.
            base.ActivateRoutine();

            // подключаемся к каналу событий
            if (IsNew) // для создания
            {
                // For a new object the handlers are attached before the controls are filled. Each
                // value written below then goes through the change handlers into the object.
                _AdviseOnValuesChanged();
            }

            #region Получение свойств
            // Properties are looked up by display-style name. A lookup may return null, and a
            // returned holder may report Exists false, so each assignment below tests both.
            IObjectPropertyHolder holderIndex = ObjectHolder["Index"];
            IObjectPropertyHolder holderLifeTime = ObjectHolder["Lifetime"];
            IObjectPropertyHolder holderGriph = ObjectHolder["Griph"];
            IObjectPropertyHolder holderStates = ObjectHolder["States"];
            IObjectPropertyHolder holderBeginningDate = ObjectHolder["Beginning date"];
            IObjectPropertyHolder holderEndingDate = ObjectHolder["Ending date"];
            IObjectPropertyHolder holderRepeatable = ObjectHolder["Repeatable"];
            IObjectPropertyHolder holderRequiresArchiveStoring = ObjectHolder["Requires archive storing"];
            IObjectPropertyHolder holderArchiveStoringDate = ObjectHolder["Archive storing date"];
            IObjectPropertyHolder holderNote = ObjectHolder["Note"];
            #endregion

            #region Установка значений на форму
            // Missing properties clear the control, so no text from an earlier activation is kept.
            if (holderIndex != null && holderIndex.Exists)
            {
                _TextBoxIndex.Text = holderIndex.StringValue;
            }
            else
            {
                _TextBoxIndex.Clear();
            }

            if (holderLifeTime != null && holderLifeTime.Exists)
            {
                _TextBoxLifeTime.Text = holderLifeTime.StringValue;
            }
            else
            {
                _TextBoxLifeTime.Clear();
            }

            if (holderGriph != null && holderGriph.Exists)
            {
                _TextBoxGriph.Text = holderGriph.StringValue;
            }
            else
            {
                _TextBoxGriph.Clear();
            }

            if (holderStates != null && holderStates.Exists)
            {
                // Multi-line properties (States here, Note below) use the normalized multi-line
                // value; single-line ones use StringValue.
                _TextBoxArticles.Text = holderStates.NormalizedMultiLineStringValue;
            }
            else
            {
                _TextBoxArticles.Clear();
            }

            if (holderBeginningDate != null && holderBeginningDate.Exists)
            {
                // Value is set before Checked, and a missing date only unchecks the picker,
                // leaving its previous Value in place.
                _DateTimeBegining.Value = holderBeginningDate.DateValue;
                _DateTimeBegining.Checked = true;
            }
            else
            {
                _DateTimeBegining.Checked = false;
            }

            if (holderEndingDate != null && holderEndingDate.Exists)
            {
                _DateTimeEnding.Value = holderEndingDate.DateValue;
                _DateTimeEnding.Checked = true;
            }
            else
            {
                _DateTimeEnding.Checked = false;
            }

            if (holderRepeatable != null && holderRepeatable.Exists)
            {
                // A missing flag shows as unchecked, matching the false default the checkbox
                // handlers use for the old value.
                _CheckBoxRepeatable.Checked = holderRepeatable.BoolValue;
            }
            else
            {
                _CheckBoxRepeatable.Checked = false;
            }

            if (holderRequiresArchiveStoring != null && holderRequiresArchiveStoring.Exists)
            {
                _CheckBoxRequiresArchiveStoring.Checked = holderRequiresArchiveStoring.BoolValue; 
            }
            else
            {
                _CheckBoxRequiresArchiveStoring.Checked = false;
            }

            if (holderArchiveStoringDate != null && holderArchiveStoringDate.Exists)
            {
                // Archive date follows the same pattern as the other dates: present means a
                // checked picker with that value.
                _DateTimeArchiveStoring.Value = holderArchiveStoringDate.DateValue;
                _DateTimeArchiveStoring.Checked = true;
            }
            else
            {
                _DateTimeArchiveStoring.Checked = false;
            }

            if (holderNote != null && holderNote.Exists)
            {
                _TextBoxNote.Text = holderNote.NormalizedMultiLineStringValue;
            }
            else
            {
                _TextBoxNote.Clear();
            }

            // For an existing object the name is loaded first and the handlers are attached
            // afterwards. Filling its controls therefore sends no change notifications.
            if (!IsNew)
            {
                // A new object's name box is not filled from DisplayName and keeps whatever it
                // held.
                _TextBoxName.Text = DisplayName;
                _AdviseOnValuesChanged();
            }

            // The date flag is computed from the loaded dates, so a stored end date earlier than
            // the start date blocks saving.
            _ErrorDateBeginDateEnd = !((_DateTimeEnding.Value < _DateTimeBegining.Value) && _DateTimeEnding.Checked && _DateTimeBegining.Checked);
            #endregion

        }
        #endregion


        #region обработка на форме
        /// <summary>
        /// Имя документа
        /// </summary>
        private void TextBox_Name_TextChanged(object sender, EventArgs e)
        {
            // смена названия (отображаемого)
            ProcessStringValueChanged(_TextBoxName, "Display name");
        }

        /// <summary>
        /// Индекс номенклатуры
        /// </summary>
        private void TextBox_Index_TextChanged(object sender, EventArgs e)
        {
            // The property name passed here must match the name read in ActivateRoutine, or the
            // edit is stored under a different property.
            ProcessStringValueChanged(_TextBoxIndex, "Index");
        }

        /// <summary>
        /// Срок хранения номенклатуры
        /// </summary>
        private void TextBox_LifeTime_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBoxLifeTime, "Lifetime");
        }

        /// <summary>
        /// Гриф доступа номенклатуры
        /// </summary>
        private void TextBox_Griph_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBoxGriph, "Griph");
        }

        /// <summary>
        /// Отрасли единиц номенклатуры
        /// </summary>
        private void TextBox_Articles_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBoxArticles, "States");
        }

        /// <summary>
        /// Дата начала ввода
        /// </summary>
        private void DateTime_Begining_ValueChanged(object sender, EventArgs e)
        {
            // The value is passed on to the object first; the range check only sets error state
            // and the flag. Example: begin 10th, end 5th, both checked gives an error and CanSave
            // false.
            ProcessDateTimeValueChanged(_DateTimeBegining, "Beginning date");
            // When either picker is unchecked, the order is not compared and the range counts as
            // valid.
            if ((_DateTimeEnding.Value < _DateTimeBegining.Value) && _DateTimeEnding.Checked && _DateTimeBegining.Checked)
            {
                // On failure only the begin picker shows the error. On success both pickers are
                // cleared, because the error may have been raised from the end picker.
                _ErrorProviderForm.SetError(_DateTimeBegining, Resources.ErrorDateBeginMaxDateEnd);
                _ErrorDateBeginDateEnd = false;
            }
            else
            {
                _ErrorProviderForm.SetError(_DateTimeBegining, String.Empty);
                _ErrorProviderForm.SetError(_DateTimeEnding, String.Empty);
                _ErrorDateBeginDateEnd = true;
            }
        }

        /// <summary>
        /// Дата вводимая в действие
        /// </summary>
        private void DateTime_Ending_ValueChanged(object sender, EventArgs e)
        {
           
            // Mirrors the begin handler, but on failure the error is shown on the end picker
            // instead.
            ProcessDateTimeValueChanged(_DateTimeEnding, "Ending date");
            if ((_DateTimeEnding.Value < _DateTimeBegining.Value) && _DateTimeEnding.Checked && _DateTimeBegining.Checked)
            {
                // Same negative icon padding as the index box, placing the icon over the picker.
                _ErrorProviderForm.SetIconPadding(_DateTimeEnding, -30);
                _ErrorProviderForm.SetError(_DateTimeEnding, Resources.ErrorDateBeginMaxDateEnd);
                _ErrorDateBeginDateEnd = false;
            }
            else
            {
                _ErrorProviderForm.SetError(_DateTimeBegining, String.Empty);
                _ErrorProviderForm.SetError(_DateTimeEnding, String.Empty);
                _ErrorDateBeginDateEnd = true;
            }
        }

        /// <summary>
        /// Посторяется (бессрочная)
        /// </summary>
        private void CheckBox_Repeatable_CheckedChanged(object sender, EventArgs e)
        {
            // The old value comes from the object, not the control, and defaults to false when the
            // property is missing or absent.
            var oldValue = false;
            if (ObjectHolder["Repeatable"] != null && ObjectHolder["Repeatable"].Exists)
                {
                    oldValue = ObjectHolder["Repeatable"].BoolValue;
                }
            // The new value is the checkbox state after the click.
            ProcessValueChanged("Repeatable", oldValue, _CheckBoxRepeatable.Checked);
        }

        /// <summary>
        /// Требует сдачи в архив
        /// </summary>
        private void CheckBox_RequiresArchiveStoring_CheckedChanged(object sender, EventArgs e)
        {
            // Same old-value rule as the repeatable flag: false when the property does not exist.
            var oldValue = false;
            if (ObjectHolder["Requires archive storing"] != null && ObjectHolder["Requires archive storing"].Exists)
            {
                oldValue = ObjectHolder["Requires archive storing"].BoolValue;
            }
            ProcessValueChanged("Requires archive storing", oldValue, _CheckBoxRequiresArchiveStoring.Checked);
        }

        /// <summary>
        /// Дата сдачи в архив 
        /// </summary>
        private void DateTime_ArchiveStoring_ValueChanged(object sender, EventArgs e)
        {
            // No cross-field check applies to the archive date; it is only passed to the object.
            ProcessDateTimeValueChanged(_DateTimeArchiveStoring, "Archive storing date");
        }

        /// <summary>
        /// Поле примечание
        /// </summary>
        private void TextBox_Note_TextChanged(object sender, EventArgs e)
        {
            // Note is stored from the raw text box text, while loading used the normalized
            // multi-line value.
            ProcessStringValueChanged(_TextBoxNote, "Note");
        }
        #endregion


        /// <summary>
        /// Подключение к каналу уведомлений об изменении значения свойства
        /// </summary>
        private void _AdviseOnValuesChanged()
        {
            // Detaching first makes this safe to call more than once, so each handler is attached
            // at most once. Removing a handler that is not attached does nothing.
            _UnadviseOnValuesChanged();
            _DateTimeBegining.ValueChanged += DateTime_Begining_ValueChanged;
            _DateTimeEnding.ValueChanged += DateTime_Ending_ValueChanged;
            _DateTimeArchiveStoring.ValueChanged += DateTime_ArchiveStoring_ValueChanged;
            _CheckBoxRepeatable.CheckedChanged += CheckBox_Repeatable_CheckedChanged;
            _CheckBoxRequiresArchiveStoring.CheckedChanged += CheckBox_RequiresArchiveStoring_CheckedChanged;
            _TextBoxName.TextChanged += TextBox_Name_TextChanged;
            _TextBoxIndex.TextChanged += TextBox_Index_TextChanged;
            _TextBoxLifeTime.TextChanged += TextBox_LifeTime_TextChanged;
            _TextBoxGriph.TextChanged += TextBox_Griph_TextChanged;
            _TextBoxNote.TextChanged += TextBox_Note_TextChanged;
            _TextBoxArticles.TextChanged += TextBox_Articles_TextChanged;
        }


        /// <summary>
        /// Отключение от потока уведомлений об изменении значения свойств
        /// </summary>
        private void _UnadviseOnValuesChanged()
        {
            // Every handler attached in _AdviseOnValuesChanged is detached here, so later control
            // changes no longer reach the object.
            _DateTimeBegining.ValueChanged -= DateTime_Begining_ValueChanged;
            _DateTimeEnding.ValueChanged -= DateTime_Ending_ValueChanged;
            _DateTimeArchiveStoring.ValueChanged -= DateTime_ArchiveStoring_ValueChanged;
            _CheckBoxRepeatable.CheckedChanged -= CheckBox_Repeatable_CheckedChanged;
            _CheckBoxRequiresArchiveStoring.CheckedChanged -= CheckBox_RequiresArchiveStoring_CheckedChanged;
            _TextBoxName.TextChanged -= TextBox_Name_TextChanged;
            _TextBoxIndex.TextChanged -= TextBox_Index_TextChanged;
            _TextBoxLifeTime.TextChanged -= TextBox_LifeTime_TextChanged;
            _TextBoxGriph.TextChanged -= TextBox_Griph_TextChanged;
            _TextBoxNote.TextChanged -= TextBox_Note_TextChanged;
            _TextBoxArticles.TextChanged -= TextBox_Articles_TextChanged;
        }


        /// <summary>
        /// Процедура остановки (закрытия) представления элемента.
        /// </summary>
        public override void Shutdown()
        {

            // Handlers go first, so the clean-up below cannot trigger writes to the object.
            _UnadviseOnValuesChanged();

            // Only the name error is cleared here; icons on the index and date controls stay on
            // the shared provider.
            _ErrorProviderForm.SetError(_TextBoxName, String.Empty);

            base.Shutdown();
        }



        /// <summary>
        /// Выполнение действия
        /// </summary>
        /// <param name="actionUniqueName">
        /// Уникальное имя действия.
        /// </param>
        public override void ActionPerform(string actionUniqueName)
        {
            // No actions are handled locally; every action name goes straight to the base control.
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when it exists and only on explicit disposal, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // The form creates the provider in its field initializer and holds the only
                // reference, so the form disposes it.
                _ErrorProviderForm.Dispose();
            }

            // The base call comes last, after the form's own components are released.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NomenclatureInplaceForm));
            this._LabelName = new System.Windows.Forms.Label();
            this._TextBoxName = new System.Windows.Forms.TextBox();
            this._LabelDateHandingOverArchive = new System.Windows.Forms.Label();
            this._DateTimeArchiveStoring = new System.Windows.Forms.DateTimePicker();
            this._LabelGriph = new System.Windows.Forms.Label();
            this._TextBoxGriph = new System.Windows.Forms.TextBox();
            this._LabelArticles = new System.Windows.Forms.Label();
            this._TextBoxArticles = new System.Windows.Forms.TextBox();
            this._TextBoxNote = new System.Windows.Forms.TextBox();
            this._CheckBoxRequiresArchiveStoring = new System.Windows.Forms.CheckBox();
            this._LabelNote = new System.Windows.Forms.Label();
            this._TextBoxLifeTime = new System.Windows.Forms.TextBox();
            this._LabelTermStorage = new System.Windows.Forms.Label();
            this._TextBoxIndex = new System.Windows.Forms.TextBox();
            this._LabelIndex = new System.Windows.Forms.Label();
            this._DateTimeEnding = new System.Windows.Forms.DateTimePicker();
            this._DateTimeBegining = new System.Windows.Forms.DateTimePicker();
            this._LabelInputAction = new System.Windows.Forms.Label();
            this._LabelCompletion = new System.Windows.Forms.Label();
            this._CheckBoxRepeatable = new System.Windows.Forms.CheckBox();
            this._TableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this._PanelDateHandingOverArchive = new System.Windows.Forms.Panel();
            this._TableLayoutPanel10.SuspendLayout();
            this._TableLayoutPanel3.SuspendLayout();
            this._TableLayoutPanel6.SuspendLayout();
            this._PanelDateHandingOverArchive.SuspendLayout();
            this.SuspendLayout();
            // 
            // _LabelName
            // 
            resources.ApplyResources(this._LabelName, "_LabelName");
            this._LabelName.Name = "_LabelName";
            // 
            // _TextBoxName
            // 
            resources.ApplyResources(this._TextBoxName, "_TextBoxName");
            this._TextBoxName.Name = "_TextBoxName";
            // 
            // _LabelDateHandingOverArchive
            // 
            resources.ApplyResources(this._LabelDateHandingOverArchive, "_LabelDateHandingOverArchive");
            this._LabelDateHandingOverArchive.Name = "_LabelDateHandingOverArchive";
            // 
            // _DateTimeArchiveStoring
            // 
            resources.ApplyResources(this._DateTimeArchiveStoring, "_DateTimeArchiveStoring");
            this._DateTimeArchiveStoring.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimeArchiveStoring.Name = "_DateTimeArchiveStoring";
            this._DateTimeArchiveStoring.ShowCheckBox = true;
            // 
            // _LabelGriph
            // 
            resources.ApplyResources(this._LabelGriph, "_LabelGriph");
            this._LabelGriph.Name = "_LabelGriph";
            // 
            // _TextBoxGriph
            // 
            resources.ApplyResources(this._TextBoxGriph, "_TextBoxGriph");
            this._TextBoxGriph.Name = "_TextBoxGriph";
            // 
            // _LabelArticles
            // 
            resources.ApplyResources(this._LabelArticles, "_LabelArticles");
            this._LabelArticles.Name = "_LabelArticles";
            // 
            // _TextBoxArticles
            // 
            resources.ApplyResources(this._TextBoxArticles, "_TextBoxArticles");
            this._TextBoxArticles.Name = "_TextBoxArticles";
            // 
            // _TextBoxNote
            // 
            resources.ApplyResources(this._TextBoxNote, "_TextBoxNote");
            this._TextBoxNote.Name = "_TextBoxNote";
            // 
            // _CheckBoxRequiresArchiveStoring
            // 
            resources.ApplyResources(this._CheckBoxRequiresArchiveStoring, "_CheckBoxRequiresArchiveStoring");
            this._CheckBoxRequiresArchiveStoring.Name = "_CheckBoxRequiresArchiveStoring";
            this._CheckBoxRequiresArchiveStoring.UseVisualStyleBackColor = true;
            // 
            // _LabelNote
            // 
            resources.ApplyResources(this._LabelNote, "_LabelNote");
            this._LabelNote.Name = "_LabelNote";
            // 
            // _TextBoxLifeTime
            // 
            resources.ApplyResources(this._TextBoxLifeTime, "_TextBoxLifeTime");
            this._TextBoxLifeTime.Name = "_TextBoxLifeTime";
            // 
            // _LabelTermStorage
            // 
            resources.ApplyResources(this._LabelTermStorage, "_LabelTermStorage");
            this._LabelTermStorage.Name = "_LabelTermStorage";
            // 
            // _TextBoxIndex
            // 
            resources.ApplyResources(this._TextBoxIndex, "_TextBoxIndex");
            this._TextBoxIndex.Name = "_TextBoxIndex";
            // 
            // _LabelIndex
            // 
            resources.ApplyResources(this._LabelIndex, "_LabelIndex");
            this._LabelIndex.Name = "_LabelIndex";
            // 
            // _DateTimeEnding
            // 
            resources.ApplyResources(this._DateTimeEnding, "_DateTimeEnding");
            this._DateTimeEnding.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimeEnding.Name = "_DateTimeEnding";
            this._DateTimeEnding.ShowCheckBox = true;
            // 
            // _DateTimeBegining
            // 
            resources.ApplyResources(this._DateTimeBegining, "_DateTimeBegining");
            this._DateTimeBegining.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimeBegining.Name = "_DateTimeBegining";
            this._DateTimeBegining.ShowCheckBox = true;
            // 
            // _LabelInputAction
            // 
            resources.ApplyResources(this._LabelInputAction, "_LabelInputAction");
            this._LabelInputAction.Name = "_LabelInputAction";
            // 
            // _LabelCompletion
            // 
            resources.ApplyResources(this._LabelCompletion, "_LabelCompletion");
            this._LabelCompletion.Name = "_LabelCompletion";
            // 
            // _CheckBoxRepeatable
            // 
            resources.ApplyResources(this._CheckBoxRepeatable, "_CheckBoxRepeatable");
            this._CheckBoxRepeatable.Name = "_CheckBoxRepeatable";
            this._CheckBoxRepeatable.UseVisualStyleBackColor = true;
            // 
            // _TableLayoutPanel9
            // 
            resources.ApplyResources(this._TableLayoutPanel9, "_TableLayoutPanel9");
            this._TableLayoutPanel9.Name = "_TableLayoutPanel9";
            // 
            // _TableLayoutPanel10
            // 
            resources.ApplyResources(this._TableLayoutPanel10, "_TableLayoutPanel10");
            this._TableLayoutPanel10.Controls.Add(this._TextBoxGriph, 3, 1);
            this._TableLayoutPanel10.Controls.Add(this._TextBoxName, 1, 0);
            this._TableLayoutPanel10.Controls.Add(this._LabelInputAction, 0, 2);
            this._TableLayoutPanel10.Controls.Add(this._LabelGriph, 2, 1);
            this._TableLayoutPanel10.Controls.Add(this._LabelName, 0, 0);
            this._TableLayoutPanel10.Controls.Add(this._TextBoxIndex, 3, 0);
            this._TableLayoutPanel10.Controls.Add(this._LabelTermStorage, 0, 1);
            this._TableLayoutPanel10.Controls.Add(this._LabelIndex, 2, 0);
            this._TableLayoutPanel10.Controls.Add(this._TextBoxLifeTime, 1, 1);
            this._TableLayoutPanel10.Controls.Add(this._DateTimeBegining, 1, 2);
            this._TableLayoutPanel10.Controls.Add(this._DateTimeEnding, 3, 2);
            this._TableLayoutPanel10.Controls.Add(this._LabelCompletion, 2, 2);
            this._TableLayoutPanel10.Name = "_TableLayoutPanel10";
            // 
            // _TableLayoutPanel3
            // 
            resources.ApplyResources(this._TableLayoutPanel3, "_TableLayoutPanel3");
            this._TableLayoutPanel3.Controls.Add(this._TextBoxNote, 1, 1);
            this._TableLayoutPanel3.Controls.Add(this._LabelArticles, 0, 0);
            this._TableLayoutPanel3.Controls.Add(this._TextBoxArticles, 0, 1);
            this._TableLayoutPanel3.Controls.Add(this._LabelNote, 2, 0);
            this._TableLayoutPanel3.Name = "_TableLayoutPanel3";
            // 
            // _TableLayoutPanel6
            // 
            resources.ApplyResources(this._TableLayoutPanel6, "_TableLayoutPanel6");
            this._TableLayoutPanel6.Controls.Add(this._CheckBoxRepeatable, 0, 1);
            this._TableLayoutPanel6.Controls.Add(this._CheckBoxRequiresArchiveStoring, 0, 0);
            this._TableLayoutPanel6.Controls.Add(this._DateTimeArchiveStoring, 2, 0);
            this._TableLayoutPanel6.Controls.Add(this._PanelDateHandingOverArchive, 1, 0);
            this._TableLayoutPanel6.Name = "_TableLayoutPanel6";
            // 
            // _PanelDateHandingOverArchive
            // 
            this._PanelDateHandingOverArchive.Controls.Add(this._LabelDateHandingOverArchive);
            resources.ApplyResources(this._PanelDateHandingOverArchive, "_PanelDateHandingOverArchive");
            this._PanelDateHandingOverArchive.Name = "_PanelDateHandingOverArchive";
            // 
            // NomenclatureInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanel6);
            this.Controls.Add(this._TableLayoutPanel3);
            this.Controls.Add(this._TableLayoutPanel10);
            this.MinimumSize = new System.Drawing.Size(310, 205);
            this.Name = "NomenclatureInplaceForm";
            this._TableLayoutPanel10.ResumeLayout(false);
            this._TableLayoutPanel10.PerformLayout();
            this._TableLayoutPanel3.ResumeLayout(false);
            this._TableLayoutPanel3.PerformLayout();
            this._TableLayoutPanel6.ResumeLayout(false);
            this._TableLayoutPanel6.PerformLayout();
            this._PanelDateHandingOverArchive.ResumeLayout(false);
            this._PanelDateHandingOverArchive.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Receives layout settings from resources but is not added to any Controls collection.
        /// </summary>
        private TableLayoutPanel _TableLayoutPanel9;
        /// <summary>
        /// Grid holding name, index, lifetime, griph and the begin and end date pickers with their
        /// labels.
        /// </summary>
        private TableLayoutPanel _TableLayoutPanel10;
        /// <summary>
        /// Grid holding the states and note text boxes with their labels.
        /// </summary>
        private TableLayoutPanel _TableLayoutPanel3;
        /// <summary>
        /// Grid holding the two checkboxes, the archive date picker and the panel with the archive
        /// date label.
        /// </summary>
        private TableLayoutPanel _TableLayoutPanel6;

        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components;

    

        /// <summary>
        /// The _label name.
        /// </summary>
        private Label _LabelName;

        /// <summary>
        /// The _text box name.
        /// </summary>
        private TextBox _TextBoxName;

        /// <summary>
        /// The label_ date handing over archive.
        /// </summary>
        private Label _LabelDateHandingOverArchive;

        /// <summary>
        /// The date time_ archive storing.
        /// </summary>
        private DateTimePicker _DateTimeArchiveStoring;

        /// <summary>
        /// The label_ chart.
        /// </summary>
        private Label _LabelGriph;

        /// <summary>
        /// The text box_ chart.
        /// </summary>
        private TextBox _TextBoxGriph;

        /// <summary>
        /// The label_ articles.
        /// </summary>
        private Label _LabelArticles;

        /// <summary>
        /// The text box_ articles.
        /// </summary>
        private TextBox _TextBoxArticles;

        /// <summary>
        /// The text box_ note.
        /// </summary>
        private TextBox _TextBoxNote;

        /// <summary>
        /// The check box_ is send for archive storing.
        /// </summary>
        private CheckBox _CheckBoxRequiresArchiveStoring;

        /// <summary>
        /// The label_ note.
        /// </summary>
        private Label _LabelNote;

        /// <summary>
        /// The text box_ life time.
        /// </summary>
        private TextBox _TextBoxLifeTime;

        /// <summary>
        /// The label_ term storage.
        /// </summary>
        private Label _LabelTermStorage;

        /// <summary>
        /// The text box_ index.
        /// </summary>
        private TextBox _TextBoxIndex;

        /// <summary>
        /// The label_ index.
        /// </summary>
        private Label _LabelIndex;

        /// <summary>
        /// The check box_ is ended.
        /// </summary>
        private CheckBox _CheckBoxRepeatable;

        /// <summary>
        /// The date time_ ending.
        /// </summary>
        private DateTimePicker _DateTimeEnding;

        /// <summary>
        /// The date time_ begining.
        /// </summary>
        private DateTimePicker _DateTimeBegining;

        /// <summary>
        /// The label_ input action.
        /// </summary>
        private Label _LabelInputAction;

        /// <summary>
        /// The label_ completion.
        /// </summary>
        private Label _LabelCompletion;
        /// <summary>
        /// Wraps the archive date label so it sits in its own cell of the checkbox grid.
        /// </summary>
        private Panel _PanelDateHandingOverArchive;

        #endregion

    }

}
