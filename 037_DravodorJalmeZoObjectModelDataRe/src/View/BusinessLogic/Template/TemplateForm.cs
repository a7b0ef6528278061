/*
 * Edits a template's name and, after each save, gives the template's folders a unique name.
 * ActivateRoutine loads the display name as a baseline, points a new template at the home template
 * folder and subscribes to text edits, which only raise DirtyChanged. Dirty and CanSave then
 * compare and validate the trimmed name on demand. SaveRoutine writes the name for new objects or
 * when it has changed. SaveCompleted resets the baseline and copies each folder's display name
 * into its unique name where none is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using HomeFoldersSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Template
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class TemplateForm : BasePropertiesControl
    {
        #region Публичные поля

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static string UniqueName = typeof(TemplateForm).FullName;

        #endregion

        #region Приватные поля

        /// <summary>
        /// Shows the validation message next to the name box; the form owns it and disposes it in
        /// Dispose.
        /// </summary>
        ErrorProvider _ErrorProvider = new ErrorProvider();
        /// <summary>
        /// Name loaded at activation or after the last save; DirtyName compares the trimmed text
        /// against it.
        /// </summary>
        string _InitializeName;

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор.
        /// </summary>
        public TemplateForm()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        #endregion

        #region Методы

        /// <summary>
        /// Приводит к тому, что базовый класс активирует форму и ставит фокус на заданный контрол.
        /// </summary>
        /// <remarks>
        /// Уведомляет базовый класс о том, что по возможности контрол должен принять ввод фокуса.
        /// </remarks>
        public override void Activate()
        {
            base.Activate();
            // Focus moves to the name box after the base has activated the form.
            _NameTextBox.Focus();
        }

        /// <summary>
        /// Выполняет инициализацию формы. Данные из текущего объекта <see cref="BasePropertiesControl.ObjectHolder"/> 
        /// загружаются в контролы отображения свойств.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            if (ObjectHolder[PropertyTags.DisplayName].Exists)
                _InitializeName = ObjectHolder[PropertyTags.DisplayName].StringValue;
            else
                _InitializeName = String.Empty;

            // The box is filled before _AdviceEvents runs, so loading the name does not raise
            // DirtyChanged.
            _NameTextBox.Text = _InitializeName;

            //Обработка нового объекта
            if (IsNew)
                ObjectHolder[EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag].OID = HomeFoldersSchema.Objects.HomeFolderTemplate;

            _AdviceEvents();
        }

        private void _AdviceEvents()
        {
            _NameTextBox.TextChanged += new EventHandler(_NameTextBox_TextChanged);
        }

        private void _UnadviceEvents()
        {
            _NameTextBox.TextChanged -= new EventHandler(_NameTextBox_TextChanged);
        }

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Only signals that Dirty may have changed; Dirty works out the answer from the text
            // itself.
            RaiseDirtyChanged(EventArgs.Empty);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Свойство проверки изменения данных на форме.
        /// </summary>
        public override Boolean Dirty
        {
            // The form counts as dirty if the base reports changes or if the name differs from its
            // baseline.
            get { return base.Dirty || DirtyName; }
        }

        /// <summary>
        /// Свойство проверки изменения наименования шаблона.
        /// </summary>
        private Boolean DirtyName
        {
            get
            {
                // Before activation the box holds no loaded name, so the name never counts as
                // changed.
                if (!Activated)
                    return false;

                // The comparison is made after trimming and is case-sensitive. With baseline
                // "Plan", the text "Plan " compares equal and is not dirty, while "plan" is dirty.
                return String.Compare(NameText, _InitializeName) != 0;
            }
        }

        private String NameText { get { return _NameTextBox.Text.Trim(); } }

        /// <summary>
        /// Свойство проверки возможности записать данные с формы в текущий объект.
        /// </summary>
        public override Boolean CanSave
        {
            get
            {
                // Before activation only the base decides, and no error icon is set.
                if (!Activated)
                    return base.CanSave;

                // Because && short-circuits, the name is not validated when the base refuses, and
                // the error icon stays as it was.
                return base.CanSave && _ValidateName();
            }
        }

        /// <summary>
        /// Выполняет проверку корректности введенного имени.
        /// </summary>
        /// <returns>Результат проверки.</returns>
        private Boolean _ValidateName()
        {
            // Trimmed like NameText, so a name made only of spaces counts as empty.
            var templateName = _NameTextBox.Text.Trim();

            //Проверка на пустое имя
            if (String.IsNullOrEmpty(templateName))
            {
                // Each failing check sets its message and returns false at once, so only the first
                // failure is shown.
                _ErrorProvider.SetError(_NameTextBox, Resources.RequiredField);
                _ErrorProvider.SetIconPadding(_NameTextBox, -17);
                return false;
            }

            //Проверка на имя, если нет наименования
            if (String.Equals(templateName, Resources.WithoutName))
            {
                // A name equal to the localized placeholder for an unnamed template is also
                // rejected, and the message quotes the name.
                _ErrorProvider.SetError(_NameTextBox, String.Format(Resources.CanNotSaveWithName, templateName));
                _ErrorProvider.SetIconPadding(_NameTextBox, -17);
                return false;
            }

            //Проверка на уникальность имени
            if (this.ObjectHolder.Parent.Category.IsOrInheritedFrom(EmployeeTemplateDictionary.Category.OID))
            {
                // Uniqueness is checked only when the parent is, or inherits from, a template
                // dictionary. The restriction counts the parent's Templates children whose display
                // name matches and whose OID differs from this object's, so re-saving a template
                // does not clash with itself.
                var childrenCount = ObjectHolder.Session.ObjectDataManager.GetChildrenCount(ObjectHolder.Parent.Id, EmployeeTemplateDictionary.Attributes.Templates.Tag, new TableRestrictionHelper(DS.resAND.ConstVal,
                    new ContentRestrictionHelper(PropertyTags.DisplayName, templateName, 65536),
                    new PropertyRestrictionHelper(PropertyTags.ObjectOID, ObjectHolder.Id, DS.relopNE.ConstVal)).GetTableRestriction());

                // Any match at all blocks saving with the duplicate message.
                if (childrenCount != 0)
                {
                    _ErrorProvider.SetError(_NameTextBox, String.Format(Resources.TemplateAlreadyExists, templateName));
                    _ErrorProvider.SetIconPadding(_NameTextBox, -17);
                    return false;
                }
            }

            //Сбрасываем ошибки
            _ErrorProvider.SetError(_NameTextBox, String.Empty);
            return true;
        }

        #endregion

        #region Выполнение

        /// <summary>
        /// Выполняет сохранение формы. Данные в получаемый объекта записываются из контроллов отображения свойств.
        /// </summary>
        protected override void SaveRoutine()
        {
            // The base saves its own properties first; this method only adds the display name.
            base.SaveRoutine();

            // A new object always gets the trimmed name, while an existing one is written only
            // when DirtyName reports a change.
            if (IsNew)
            {
                ObjectHolder[PropertyTags.DisplayName].StringValue = NameText;
            }
            else
            {

                if (DirtyName)
                    ObjectHolder[PropertyTags.DisplayName].StringValue = NameText;
            }
        }

        /// <summary>
        /// Выполняет дополнительные шаги по завершении сохранения.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // The saved trimmed name becomes the baseline, and the box is set to it. If this
            // changes the text, TextChanged raises DirtyChanged again.
            _InitializeName = NameText;
            _NameTextBox.Text = NameText;

            //Задаём уникальные имена папкам шаблона, у которых их нет
            var childrenIDs = ObjectHolder.Session.ObjectDataManager.GetChildren(new[] { ObjectHolder.Id }, new[] { EmployeeTemplate.Attributes.RequiredFolders.Tag, EmployeeTemplate.Attributes.DepartmentFolders.Tag, EmployeeTemplate.Attributes.NotificationFolders.Tag, EmployeeTemplate.Attributes.PublicFolders.Tag }, new TableRestrictionHelper(DS.resNOT.ConstVal, new ExistRestrictionHelper(CategoryPropertyTags.UniqueName)).GetTableRestriction(), true, true);

            // The children come from the four folder attributes, restricted to those that lack a
            // unique name, and nothing is done when none are returned.
            if (childrenIDs != null && childrenIDs.Length > 0)
            {
                //Получаем имена папок
                var propsTable = ObjectHolder.Session.ObjectDataManager.GetProperties(childrenIDs, new[] { PropertyTags.DisplayName });

                for (var i = 0; i < childrenIDs.Length; i++)
                {
                    // Row i of the table is taken as the properties of childrenIDs[i]. A row whose
                    // first property is not the display name is skipped, which leaves that folder
                    // without a unique name.
                    if (DS.TPropertyTagExtensions.IsEquals(propsTable[i][0].PropertyTag, PropertyTags.DisplayName))
                    {
                        var oldFolderName = propsTable[i][0].Value.GetstrVal();

                        // Writes the folder's display name into its unique name property, with one
                        // call per folder.
                        this.ObjectHolder.Session.ObjectDataManager.SetProperties(childrenIDs[i], ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(oldFolderName, CategoryPropertyTags.UniqueName));
                    }
                }
            }
        }

        #endregion

        #region FormDispose

        /// <summary>
        /// Dispose.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The error provider is created in a field initializer without a container, so it is
            // not in components and is disposed here.
            if (disposing)
                _ErrorProvider.Dispose();
            base.Dispose(disposing);
        }
        #endregion

    }
}
