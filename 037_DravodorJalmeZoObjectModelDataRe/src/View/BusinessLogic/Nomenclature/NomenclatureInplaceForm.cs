/*
 * Edits a nomenclature object's properties in place. Activate copies each stored property from
 * ObjectHolder into a text box, date picker or check box, then attaches change handlers that send
 * each edit back under the same property key. A date picker's tick box stands for whether that
 * date exists at all. The start and end date handlers keep _ErrorDateBeginDateEnd up to date, and
 * CanSave reads that flag along with the name and index checks. Those checks tidy the text, and
 * the name check also counts same-named children of the parent. Every attach first detaches, and
 * Shutdown detaches, so handlers never stack or outlive the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature
{
    public partial class NomenclatureInplaceForm : BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static string UniqueName = typeof(NomenclatureInplaceForm).FullName;

        /// <summary>
        /// Провайдер ошибок формы.
        /// </summary>
        private ErrorProvider _ErrorProviderForm = new ErrorProvider();

        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        public NomenclatureInplaceForm()
        {
            // Builds the controls and their layout from resources only; no change handlers are
            // wired here, so edits are not forwarded until Activate calls _AdviseOnValuesChanged.
            InitializeComponent();
        }

        /// <summary>
        /// Определяет, какие стандартные actions будут не видны на панели инструментов для этого контрола.
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                // A new array is built on each read; the delete action is the only standard action
                // this control names for hiding.
                return new string[]
                {
                    StandardActionNames.ActionDeleteObject
                };
            }
        }

        /// <summary>
        /// Свойсто возвращает уникальное имя формы.
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                // Returns the static UniqueName, the full name of this type, so every instance
                // reports the same key.
                return UniqueName;
            }
        }

        #region Properties

        /// <summary>
        /// Проверяет, меньше ли дата начала срока действия даты окончания
        /// </summary>
        public bool _ErrorDateBeginDateEnd
        {
            // True means the dates are consistent; false means both dates are ticked and the end
            // is earlier than the start. Activate and the two date handlers set it, and CanSave
            // reads it.
            get;
            set;
        }

        #endregion


        /// <summary>
        /// Свойство, которое показывает, можно ли сохранить.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // Before activation the controls hold no loaded values, so nothing is validated
                // and saving is allowed.
                if (!Activated)
                {
                    return true;
                }
                // Date order is checked first. With both dates ticked, a start on day 10 and an
                // end on day 5 leave the flag false, so saving stops here before the name and
                // index checks run.
                if (!_ErrorDateBeginDateEnd)
                {
                    return false;
                }
                // Both checks rewrite their text boxes and set error icons as side effects.
                // Because || short-circuits, a failing name check skips the index check, and the
                // index icon keeps its earlier state.
                if (!StatusCanSave(_TextBoxName) || !StatusCanSaveIndex(_TextBoxIndex))
                {
                    return false;
                }
                // Only when every local rule passes does the base class make the final decision.
                return base.CanSave;
            }
        }

        /// <summary>
        /// Метод показа данных.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            // For a new object the handlers are attached before the fields are filled, so each
            // assignment below that changes a control raises its handler and forwards the value.
            // For an existing object they are attached only after loading.
            if (IsNew)
            {
                _AdviseOnValuesChanged();
            }

            // Each holder is looked up by its stored property key, and the articles box is backed
            // by the "States" key. A holder that is null and one that does not exist are treated
            // the same way: the control is reset.
            IObjectPropertyHolder propHolderIndex = ObjectHolder["Index"];
            IObjectPropertyHolder propHolderLifeTime = ObjectHolder["Lifetime"];
            IObjectPropertyHolder propHolderGriph = ObjectHolder["Griph"];
            IObjectPropertyHolder propHolderArticles = ObjectHolder["States"];
            IObjectPropertyHolder propHolderBegining = ObjectHolder["Beginning date"];
            IObjectPropertyHolder propHolderEnding = ObjectHolder["Ending date"];
            IObjectPropertyHolder propHolderRepeatable = ObjectHolder["Repeatable"];
            IObjectPropertyHolder propHolderRequiresArchive = ObjectHolder["Requires archive storing"];
            IObjectPropertyHolder propHolderDateArchive = ObjectHolder["Archive storing date"];
            IObjectPropertyHolder propHolderNote = ObjectHolder["Note"];

            if (propHolderIndex != null && propHolderIndex.Exists)
            {
                _TextBoxIndex.Text = propHolderIndex.StringValue;
            }
            else
            {
                _TextBoxIndex.Clear();
            }
            if (propHolderLifeTime != null && propHolderLifeTime.Exists)
            {
                _TextBoxLifeTime.Text = propHolderLifeTime.StringValue;
            }
            else
            {
                _TextBoxLifeTime.Clear();
            }
            if (propHolderGriph != null && propHolderGriph.Exists)
            {
                _TextBoxGriph.Text = propHolderGriph.StringValue;
            }
            else
            {
                _TextBoxGriph.Clear();
            }
            // Articles and note are read through NormalizedMultiLineStringValue, while the
            // single-line fields use StringValue.
            if (propHolderArticles != null && propHolderArticles.Exists)
            {
                _TextBoxArticles.Text = propHolderArticles.NormalizedMultiLineStringValue;
            }
            else
            {
                _TextBoxArticles.Clear();
            }
            // A stored date sets the picker's value and ticks it. A missing date only unticks the
            // picker, leaving whatever value it held before in place.
            if (propHolderBegining != null && propHolderBegining.Exists)
            {
                _DateTimeBegining.Value = propHolderBegining.DateValue;
                _DateTimeBegining.Checked = true;
            }
            else
            {
                _DateTimeBegining.Checked = false;
            }
            if (propHolderEnding != null && propHolderEnding.Exists)
            {
                _DateTimeEnding.Value = propHolderEnding.DateValue;
                _DateTimeEnding.Checked = true;
            }
            else
            {
                _DateTimeEnding.Checked = false;
            }
            // A missing boolean loads as an unticked box.
            if (propHolderRepeatable != null && propHolderRepeatable.Exists)
            {
                _CheckBoxRepeatable.Checked = propHolderRepeatable.BoolValue;
            }
            else
            {
                _CheckBoxRepeatable.Checked = false;
            }
            if (propHolderRequiresArchive != null && propHolderRequiresArchive.Exists)
            {
                _CheckBoxRequiresArchiveStoring.Checked = propHolderRequiresArchive.BoolValue;
            }
            else
            {
                _CheckBoxRequiresArchiveStoring.Checked = false;
            }
            if (propHolderDateArchive != null && propHolderDateArchive.Exists)
            {
                _DateTimeArchiveStoring.Value = propHolderDateArchive.DateValue;
                _DateTimeArchiveStoring.Checked = true;
            }
            else
            {
                _DateTimeArchiveStoring.Checked = false;
            }
            if (propHolderNote != null && propHolderNote.Exists)
            {
                _TextBoxNote.Text = propHolderNote.NormalizedMultiLineStringValue;
            }
            else
            {
                _TextBoxNote.Clear();
            }

            // The name box is filled from DisplayName only for existing objects; a new object
            // keeps the box's current text. Filling it before attaching the handlers keeps this
            // load from being forwarded as an edit.
            if (!IsNew)
            {
                _TextBoxName.Text = DisplayName;
                _AdviseOnValuesChanged();
            }
            // The flag is recomputed from the loaded dates, so a stored end date earlier than the
            // start date blocks saving.
            _ErrorDateBeginDateEnd = !(_DateTimeEnding.Value < _DateTimeBegining.Value && _DateTimeEnding.Checked && _DateTimeBegining.Checked);
        }

        /// <summary>
        /// Обработчик события изменения текста у контрола для поля Наименование.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void TextBox_Name_TextChanged(object sender, EventArgs e)
        {
            // Each text handler passes its control and property key; the name is stored under
            // "Display name", not under a key called Name.
            ProcessStringValueChanged(_TextBoxName, "Display name");
        }

        /// <summary>
        /// Обработчик события изменения текста у контрола для поля Индекс.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void TextBox_Index_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBoxIndex, "Index");
        }

        /// <summary>
        /// Обработчик события изменения текста у контрола для поля Срок хранения.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void TextBox_LifeTime_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBoxLifeTime, "Lifetime");
        }

        /// <summary>
        /// Обработчик события изменения текста у контрола для поля Гриф.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void TextBox_Griph_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBoxGriph, "Griph");
        }

        /// <summary>
        /// Обработчик события изменения текста у контрола для поля Статьи.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void TextBox_Articles_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(_TextBoxArticles, "States");
        }

        /// <summary>
        /// Обработчик события изменения даты начала действия.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void DateTime_Begining_ValueChanged(object sender, EventArgs e)
        {
            // The new value is forwarded first and then the pair is compared. The comparison
            // applies only when both pickers are ticked, so an unticked date never blocks saving.
            ProcessDateTimeValueChanged(_DateTimeBegining, "Beginning date");
            if (_DateTimeEnding.Value < _DateTimeBegining.Value && _DateTimeEnding.Checked && _DateTimeBegining.Checked)
            {
                // Only the start picker's icon is touched here; the end picker's icon is set and
                // cleared only by the end handler.
                _ErrorProviderForm.SetError(_DateTimeBegining, Resource.ErrorDateBeginMaxDateEnd);
                _ErrorDateBeginDateEnd = false;
            }
            else
            {
                _ErrorProviderForm.SetError(_DateTimeBegining, string.Empty);
                _ErrorDateBeginDateEnd = true;
            }            
        }

        /// <summary>
        /// Обработчик события изменения даты окончания действия.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void DateTime_Ending_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the start handler, so changing either date re-evaluates the shared flag.
            ProcessDateTimeValueChanged(_DateTimeEnding, "Ending date");
            if (_DateTimeEnding.Value < _DateTimeBegining.Value && _DateTimeEnding.Checked && _DateTimeBegining.Checked)
            {
                // A padding of -30 pulls the error icon 30 pixels back over the picker instead of
                // beside it.
                _ErrorProviderForm.SetIconPadding(_DateTimeEnding, -30);
                _ErrorProviderForm.SetError(_DateTimeEnding, Resource.ErrorDateBeginMaxDateEnd);
                _ErrorDateBeginDateEnd = false;
            }
            else
            {
                _ErrorProviderForm.SetError(_DateTimeEnding, string.Empty);
                _ErrorDateBeginDateEnd = true;
            }
        }

        /// <summary>
        /// Обработчик события изменения значения checkbox'а Повторяющаяся.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void CheckBox_Repeatable_CheckedChanged(object sender, EventArgs e)
        {
            bool cbValue = false;
            // The previous value is read from the holder, defaulting to false when the property is
            // missing, and passed to ProcessValueChanged along with the box's new state.
            if (ObjectHolder["Repeatable"] != null && ObjectHolder["Repeatable"].Exists)
            {
                cbValue = ObjectHolder["Repeatable"].BoolValue;
            }
            ProcessValueChanged("Repeatable", cbValue, _CheckBoxRepeatable.Checked);
        }

        /// <summary>
        /// Обработчик события изменения значения checkbox'а ТребуетПередачиВАрхив.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void CheckBox_RequiresArchiveStoring_CheckedChanged(object sender, EventArgs e)
        {
            bool cbValue = false;
            // Same pattern as the repeatable box, keyed by "Requires archive storing".
            if (ObjectHolder["Requires archive storing"] != null && ObjectHolder["Requires archive storing"].Exists)
            {
                cbValue = ObjectHolder["Requires archive storing"].BoolValue;
            }
            ProcessValueChanged("Requires archive storing", cbValue, _CheckBoxRequiresArchiveStoring.Checked);
        }

        /// <summary>
        /// Обработчик события изменения даты передачи в архив.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void DateTime_ArchiveStoring_ValueChanged(object sender, EventArgs e)
        {
            // The archive date has no ordering rule against the other dates, so it is only
            // forwarded.
            ProcessDateTimeValueChanged(_DateTimeArchiveStoring, "Archive storing date");
        }

        /// <summary>
        /// Обработчик события изменения текста у контрола для поля Примечание.
        /// </summary>
        /// <param name="sender">Объект, инициировавший событие.</param>
        /// <param name="e">Аргументы события.</param>
        private void TextBox_Note_TextChanged(object sender, EventArgs e)
        {
            // The note is forwarded as typed; unlike the name and index, it is never trimmed or
            // space-collapsed.
            ProcessStringValueChanged(_TextBoxNote, "Note");
        }

        /// <summary>
        /// Начать слушать события значений.
        /// </summary>
        private void _AdviseOnValuesChanged()
        {
            // Detaching first means repeated calls never stack handlers. Activate may call this
            // for new objects before loading and for existing ones after, and a second Activate
            // would otherwise attach each handler twice and forward every edit twice.
            _UnadviseOnValuesChanged();

            _DateTimeBegining.ValueChanged += new EventHandler(DateTime_Begining_ValueChanged);
            _DateTimeEnding.ValueChanged += new EventHandler(DateTime_Ending_ValueChanged);
            _DateTimeArchiveStoring.ValueChanged += new EventHandler(DateTime_ArchiveStoring_ValueChanged);
            _CheckBoxRepeatable.CheckedChanged += new System.EventHandler(this.CheckBox_Repeatable_CheckedChanged);
            _CheckBoxRequiresArchiveStoring.CheckedChanged += new EventHandler(this.CheckBox_RequiresArchiveStoring_CheckedChanged);
            _TextBoxName.TextChanged += new EventHandler(TextBox_Name_TextChanged);
            _TextBoxIndex.TextChanged += new EventHandler(TextBox_Index_TextChanged);
            _TextBoxLifeTime.TextChanged += new EventHandler(TextBox_LifeTime_TextChanged);
            _TextBoxGriph.TextChanged += new EventHandler(TextBox_Griph_TextChanged);
            _TextBoxNote.TextChanged += new EventHandler(TextBox_Note_TextChanged);
            _TextBoxArticles.TextChanged += new EventHandler(TextBox_Articles_TextChanged);
        }

        /// <summary>
        /// Перестать слушать события значений.
        /// </summary>
        private void _UnadviseOnValuesChanged()
        {
            // Removing with a freshly created delegate works because delegates compare equal by
            // target and method; removing a handler that was never attached does nothing.
            _DateTimeBegining.ValueChanged -= new EventHandler(DateTime_Begining_ValueChanged);
            _DateTimeEnding.ValueChanged -= new EventHandler(DateTime_Ending_ValueChanged);
            _DateTimeArchiveStoring.ValueChanged -= new EventHandler(DateTime_ArchiveStoring_ValueChanged);
            _CheckBoxRepeatable.CheckedChanged -= new System.EventHandler(this.CheckBox_Repeatable_CheckedChanged);
            _CheckBoxRequiresArchiveStoring.CheckedChanged -= new EventHandler(this.CheckBox_RequiresArchiveStoring_CheckedChanged);
            _TextBoxName.TextChanged -= new EventHandler(TextBox_Name_TextChanged);
            _TextBoxIndex.TextChanged -= new EventHandler(TextBox_Index_TextChanged);
            _TextBoxLifeTime.TextChanged -= new EventHandler(TextBox_LifeTime_TextChanged);
            _TextBoxGriph.TextChanged -= new EventHandler(TextBox_Griph_TextChanged);
            _TextBoxNote.TextChanged -= new EventHandler(TextBox_Note_TextChanged);
            _TextBoxArticles.TextChanged -= new EventHandler(TextBox_Articles_TextChanged);
        }

        /// <summary>
        /// Метод закрытия контрола.
        /// </summary>
        public override void Shutdown()
        {
            // Handlers are detached before the base shutdown so later control changes are not
            // forwarded. Only the name's error icon is cleared; the index and date icons are left
            // as they are.
            _UnadviseOnValuesChanged();
            _ErrorProviderForm.SetError(_TextBoxName, string.Empty);
            base.Shutdown();
        }

        #region Methods

        /// <summary>
        /// Проверить, существует ли папка с таким именем в выбранном объекте.
        /// </summary>
        /// <returns>Количество объектов с таким именем.</returns>
        private int WhereThereSuchName()
        {
            // A name equal to the object's current DisplayName counts as its own and skips the
            // query. Keeping name X returns 0, while renaming X to Y runs the query.
            if (_TextBoxName.Text != ObjectHolder.DisplayName)
            {
                IObjectHolder parent = ObjectHolder.Parent;
                // Counts the parent's children under the Folders attribute tag whose DisplayName
                // equals the typed text, using an AND restriction with an equality operator.
                // StatusCanSave treats any count above zero as a duplicate.
                return ObjectHolder.Session.ObjectDataManager.GetChildrenCount(
                    parent.Id,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag,
                    new TableRestrictionHelper(
                            DS.resAND.ConstVal,
                        new PropertyRestrictionHelper(
                        PropertyTags.DisplayName,
                        _TextBoxName.Text,
                        DS.relopEQ.ConstVal)).GetTableRestriction());
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Проверить, можно ли сохранить.
        /// </summary>
        /// <param name="errorTextBox">Контрол ввода текста.</param>
        /// <returns>Возможно ли сохранить.</returns>
        private bool StatusCanSave(TextBox errorTextBox)
        {
            // Writing the trimmed text back changes the box itself. When the text really changes
            // and handlers are attached, this raises TextChanged and forwards the cleaned value.
            errorTextBox.Text = errorTextBox.Text.Trim();
            System.Text.StringBuilder s = new System.Text.StringBuilder(errorTextBox.Text);
            // Collapses each run of spaces to one. After a removal, i steps back so the same
            // position is checked again. For "a   b": at i=2 one space is removed, giving "a  b";
            // i returns to 2 and another is removed, giving "a b". Only the space character is
            // handled, not tabs.
            for (int i = 1; i < s.Length; i++)
            {
                if (s[i] == ' ' && s[i - 1] == ' ')
                {
                    s.Remove(i, 1);
                    i--;
                }
            }
            errorTextBox.Text = s.ToString();
            // An empty name, including one that was only spaces before trimming, fails with
            // ErrorName before any query is made.
            if (errorTextBox.TextLength == 0)
            {
                _ErrorProviderForm.SetError(errorTextBox, Resource.ErrorName);
                return false;
            }
            // This check reaches the data manager every time CanSave is read on an activated form
            // whose dates are consistent and whose name is not empty.
            if (WhereThereSuchName() > 0)
            {
                _ErrorProviderForm.SetError(errorTextBox, Resource.NameIsSuch);
                return false;
            }
            else
            {
                _ErrorProviderForm.SetError(errorTextBox, string.Empty);
                return true;
            }
        }

        /// <summary>
        /// Проверить, можно ли сохранить.
        /// </summary>
        /// <param name="errorTextBox">Контрол ввода текста.</param>
        /// <returns>Возможно ли сохранить.</returns>
        private bool StatusCanSaveIndex(TextBox errorTextBox)
        {
            // Same cleanup as StatusCanSave, but the index only has to be non-empty; no uniqueness
            // query is made.
            errorTextBox.Text = errorTextBox.Text.Trim();
            System.Text.StringBuilder s = new System.Text.StringBuilder(errorTextBox.Text);
            for (int i = 1; i < s.Length; i++)
            {
                if (s[i] == ' ' && s[i - 1] == ' ')
                {
                    s.Remove(i, 1);
                    i--;
                }
            }
            errorTextBox.Text = s.ToString();
            if (errorTextBox.TextLength == 0)
            {
                // The icon is shifted 30 pixels inward, as for the end date picker, before the
                // ErrorIndex message is set.
                _ErrorProviderForm.SetIconPadding(errorTextBox, -30);
                _ErrorProviderForm.SetError(errorTextBox, Resource.ErrorIndex);
                return false;
            }
            else
            {
                _ErrorProviderForm.SetError(errorTextBox, string.Empty);
                return true;
            }
        }
        #endregion
    }
}
