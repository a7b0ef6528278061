/*
 * Shows and edits one dictionary document record. ActivateRoutine loads the stored display name,
 * an optional description and the category icon. It enables the name box only when the record is
 * new or the access manager allows edits, then subscribes the text-box handlers that Shutdown
 * later removes. CanSave requires a non-empty name with no leading or trailing whitespace that no
 * other document in the same parent folder already uses. Enter in the name box saves the object.
 * The delete and show-parents actions are enabled in UpdateActionsButtons and sent from
 * ActionPerform to a shared helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using DS;
using DSS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes;
using PT = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary
{
    /// <summary>
    /// Hidden from the designer property grid and toolbox, so it is created only in code; it also
    /// exposes the name box and an initial name through IFormInitialProperties.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class DictionaryDocumentForm : BasePropertiesControl, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInitialProperties
    {
        /// <summary>
        /// Returned by FormUniqueName, so every instance of this form reports the full type name as
        /// its identity.
        /// </summary>
        public static readonly string UniqueName = typeof(DictionaryDocumentForm).FullName;
        /// <summary>
        /// Action names are looked up in UpdateActionsButtons and matched again in ActionPerform,
        /// so both places must use these same strings.
        /// </summary>
        public static string ActionDeleteDocumentName = "_ActionDeleteDocument";
        public static string ActionShowAllParentsName = "_ActionShowAllParents";

        public DictionaryDocumentForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Snapshot of the name box text, taken after each activation and after each successful
        /// save.
        /// </summary>
        private string _DisplayName = string.Empty;

        /// <summary>
        /// Set through InitialName before activation and cleared in Shutdown, so it applies to one
        /// activation only.
        /// </summary>
        private string _InitName;

        #region BaseProperitesControl implementation

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// Загрузка данных в контекст формы
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Cleared first so a description from a previously shown object does not remain when
            // the current object has none.
            _LabelDescription.Text = string.Empty;

            base.ActivateRoutine();

            bool isEditable = true;
            // New objects are always editable; for an existing one the access manager is asked
            // about a one-element array and its single answer is used.
            if (!IsNew)
            {
                isEditable = this.Session.ObjectDataManager.AccessControlManager.CanIModifyObjects(new OID[] { ObjectHolder.Id })[0];
            }
            TextBoxDisplayName.Enabled = isEditable;
            TextBoxDisplayName.Text = _GetCurrentDisplayName();
            _DisplayName = TextBoxDisplayName.Text;
            // Only categories that are, or inherit from, the described-object category carry a
            // description to show.
            if (ObjectHolder.Category.IsOrInheritedFrom(ObjectWithDescription.Category.ID))
            {
                var prop = ObjectHolder[ObjectWithDescription.Attributes.Description.Tag];
                if (prop != null && prop.Exists)
                {
                    _LabelDescription.Text = prop.StringValue;
                }
            }
            _LoadIcon();
            // Handlers are attached only after the stored name is loaded, so loading it does not
            // register a change.
            _AdviceOnEvents();

            // Runs after the handlers are attached, so a preset initial name raises TextChanged
            // and is registered as an edit of the stored name.
            if (!string.IsNullOrWhiteSpace(_InitName))
            {
                TextBoxDisplayName.Text = _InitName;
            }
        }
        #region Devrern

        ///<summary>
        ///Save() завершена успешно
        ///</summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // Keeps the snapshot in line with what was just saved.
            _DisplayName = TextBoxDisplayName.Text;
        }
        #endregion
        protected virtual void _LoadIcon()
        {
            // With no object there is no category to take an icon from, and the picture box keeps
            // its current image.
            if (ObjectHolder == null)
            {
                return;
            }

            Bitmap bitmap = View.Category.IconManager.LoadIcon(ObjectHolder.Category);
            if (bitmap != null)
            {
                // The category icon is always shown scaled to 48 by 48; when no bitmap is found,
                // the previous image stays.
                _PictureBox.Image = View.Category.IconManager.FixSize(bitmap, new Size(48, 48));
            }
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Pairs with _AdviceOnEvents in ActivateRoutine. If Shutdown were skipped between
            // activations, each handler would be attached twice and would run twice per keystroke.
            _UnadviceFromEvents();

            _InitName = null;

            _ErrorProvider.Clear();
        }

        #region Выполнение команд контекстного меню

        /// <summary>
        /// The rules for both context-menu actions are applied before the base update runs.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            var deleteDocument = _FindActionByName(ActionDeleteDocumentName);
            var showAllParents = _FindActionByName(ActionShowAllParentsName);
            // If either action is missing, neither is changed and the base update is skipped too.
            if (deleteDocument == null || showAllParents == null)
            {
                return;
            }

            if (IsNew)
            {
                // A record that has never been saved cannot be deleted or have its parents listed.
                // Visibility is left unchanged here.
                deleteDocument.Enabled = showAllParents.Enabled = false;
            }
            else
            {
                // The answers come back in the order the group IDs are passed. Membership in
                // either group makes delete enabled and visible; for any other user it is hidden.
                var result = Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentRemoveFromSystemGroup });
                var hasAccess = result[0] || result[1];
                deleteDocument.Enabled = hasAccess;
                deleteDocument.Visible = hasAccess;
                showAllParents.Enabled = true;

            }
            base.UpdateActionsButtons();
        }

        /// <summary>
        /// Поиск действия по имени
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(string name)
        {
            // With no action manager, the caller receives null and treats the actions as missing.
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        private void _ActionShowAllParents_Perform()
        {
            var helper = new DocumentCard.ShowParentsAndDeleteHelper();
            helper.ShowAllParents(ObjectHolder.Session, ObjectHolder.Id, FormManager);
        }

        private void _ActionDeleteDocument_Perform()
        {
            var helper = new DocumentCard.ShowParentsAndDeleteHelper();
            helper.DeleteDocument(ObjectHolder.Session, ObjectHolder.Id, ViewSite, ObjectSite, this);
        }

        #endregion

        /// <summary>
        /// установить признак ошибки для поля отображаемого имени
        /// </summary>
        /// <param name="errorText">текст ошибки</param>
        private void _SetErrorStateToTextBox(string errorText)
        {
            // The icon padding is set again on every call, before the error text is shown, or
            // cleared when the text is empty.
            _ErrorProvider.SetIconPadding(_TextBox_DisplayName, -17);
            _ErrorProvider.SetError(_TextBox_DisplayName, errorText);
        }
        /// <summary>
        /// флаг разрешения сохранения данных
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // Each read clears the error, then rechecks and sets it again, and it queries the
                // server for duplicates. Reading CanSave therefore has visible side effects.
                // Example: " Abc" trims to a length of 3 against 4, which gives the leading and
                // trailing spaces error.
                string trimmedValue = _TextBox_DisplayName.Text.Trim();
                string realValue = _TextBox_DisplayName.Text;

                _SetErrorStateToTextBox(string.Empty);

                if (string.IsNullOrWhiteSpace(trimmedValue))
                {
                    _SetErrorStateToTextBox(Resources.NeedFillValue);
                    return false;
                }

                if (trimmedValue.Length != realValue.Length)
                {
                    _SetErrorStateToTextBox(Resources.TrailingAndLeadingSpacesNotAllowed);
                    return false;
                }

                // Runs only after the format checks pass, so a blank or padded name never reaches
                // the server search.
                if (_FindInDictionaryValue(trimmedValue))
                {
                    _SetErrorStateToTextBox(Resources.DictionaryRecordIsExist);
                    return false;
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// поиск в словаре значения отличного от текущего объекта
        /// </summary>
        /// <param name="value">явление поиска</param>
        /// <returns>значение найдено в словаре</returns>
        private bool _FindInDictionaryValue(string value)
        {
            // A new object has no stored parent yet, so the parent it is being created under is
            // used. An existing one asks the access manager for its parent.
            OID parent;
            if (IsNew)
            {
                parent = ObjectHolder.Parent.Id; //если объект -не создан родитель это родитель нового создаваемого документа
            }
            else
            {
                parent = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(ObjectHolder.Id); // Получаем родительскую папку в справочнике
            }

            var objProperty = ObjectPropertyBuilder.Create(value, PT.DisplayName); // формируем свойство запроса
            // формирует ограничительную таблицу свойств документов в папках 
            ContentRestriction cr = new ContentRestriction(65536, PT.DisplayName, objProperty);
            TableRestriction tr = new TableRestriction(3, new object[] { cr });

            // выполняем поиск значения в таблице из папки справочника
            OID[] result = ObjectHolder.Session.ObjectDataManager.GetChildren(new[] { parent }, new[] { DSS.Documents.Tag }, tr, true);
            var cnt = 0;
            if (result != null)
            {
                cnt = result.Length;
            }

            // проверяем результаты на равенство значений
            if (cnt > 0)
            {
                // Example: editing without renaming finds one match, the object itself, so the
                // name is allowed. Two matches, or one match that is another object, mean a
                // duplicate.
                if (cnt == 1 && ObjectHolder.Id.IsEquals(result[0]))
                    return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// подписка на контролы
        /// </summary>
        protected virtual void _AdviceOnEvents()
        {

            // Every attach here must be matched in _UnadviceFromEvents.
            _TextBox_DisplayName.TextChanged += _TextBox_DisplayName_TextChanged;
            _TextBox_DisplayName.KeyPress += new KeyPressEventHandler(_TextBox_DisplayName_KeyPress);
        }

        /// <summary>
        /// отписка от обработчиков
        /// </summary>
        protected virtual void _UnadviceFromEvents()
        {
            _TextBox_DisplayName.TextChanged -= _TextBox_DisplayName_TextChanged;
            _TextBox_DisplayName.KeyPress -= _TextBox_DisplayName_KeyPress;
        }
        /// <summary>
        /// Устанавливает текущее отображаемое имя
        /// </summary>
        /// <returns>воспринимаемое имя для отображения</returns>
        private string _GetCurrentDisplayName()
        {
            // Reads the value stored on the object holder, not the text box, so it serves as the
            // baseline for change tracking.
            if (ObjectHolder[PT.DisplayName].Exists)
            {
                return ObjectHolder[PT.DisplayName].StringValue;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// изменение данных 
        /// </summary>
        private void _TextBox_DisplayName_TextChanged(object sender, EventArgs e)
        {
            string newValue = _TextBox_DisplayName.Text;
            // регистрируем факт изменения контента
            ProcessValueChanged<string>("Display name", _GetCurrentDisplayName(), newValue);

            // Only an empty or whitespace name is flagged while typing; the padding and duplicate
            // checks run only in CanSave.
            if (string.IsNullOrWhiteSpace(newValue))
            {
                _SetErrorStateToTextBox(Resources.NeedFillValue);
            }
            else
            {
                _SetErrorStateToTextBox(null);
            }
        }

        private void _TextBox_DisplayName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter saves the whole object through the site. Marking the key handled stops the
            // text box from processing the carriage return itself.
            if (e.KeyChar == '\r')
            {
                ObjectSite.SaveObject();
                e.Handled = true;
            }
        }

        #endregion

        #region IFormInitialProperties Interface impmentation
        /// <summary>
        /// Gives IFormInitialProperties callers direct access to the name box.
        /// </summary>
        public TextBox TextBoxDisplayName
        {
            get
            {
                return _TextBox_DisplayName;
            }
        }

        public string InitialName
        {
            get
            {
                return _InitName;
            }
            set
            {
                _InitName = value;
            }
        }

        #endregion

        #region Действия с документом
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles every action first; the form then reacts only to its own two names
            // and ignores all others.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionDeleteDocumentName)
            {
                _ActionDeleteDocument_Perform();
                return;
            }
            if (actionUniqueName == ActionShowAllParentsName)
            {
                _ActionShowAllParents_Perform();
                return;
            }
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container, which owns the error provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Инициализация компонентов
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.GroupBox _GroupBox;
        protected System.Windows.Forms.TextBox _TextBox_DisplayName;
        protected System.Windows.Forms.ErrorProvider _ErrorProvider;
        protected System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelDescription;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryDocumentForm));
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._TextBox_DisplayName = new System.Windows.Forms.TextBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelDescription = new System.Windows.Forms.Label();
            this._GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Controls.Add(this._TextBox_DisplayName);
            this._ErrorProvider.SetError(this._GroupBox, resources.GetString("_GroupBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._GroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._GroupBox, ((int)(resources.GetObject("_GroupBox.IconPadding"))));
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _TextBox_DisplayName
            // 
            resources.ApplyResources(this._TextBox_DisplayName, "_TextBox_DisplayName");
            this._ErrorProvider.SetError(this._TextBox_DisplayName, resources.GetString("_TextBox_DisplayName.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBox_DisplayName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_DisplayName.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_DisplayName, ((int)(resources.GetObject("_TextBox_DisplayName.IconPadding"))));
            this._TextBox_DisplayName.Name = "_TextBox_DisplayName";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._ErrorProvider.SetError(this._PictureBox, resources.GetString("_PictureBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._PictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PictureBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PictureBox, ((int)(resources.GetObject("_PictureBox.IconPadding"))));
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelDescription
            // 
            resources.ApplyResources(this._LabelDescription, "_LabelDescription");
            this._ErrorProvider.SetError(this._LabelDescription, resources.GetString("_LabelDescription.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelDescription, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDescription.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelDescription, ((int)(resources.GetObject("_LabelDescription.IconPadding"))));
            this._LabelDescription.Name = "_LabelDescription";
            // 
            // DictionaryDocumentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelDescription);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._GroupBox);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "DictionaryDocumentForm";
            this._GroupBox.ResumeLayout(false);
            this._GroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
