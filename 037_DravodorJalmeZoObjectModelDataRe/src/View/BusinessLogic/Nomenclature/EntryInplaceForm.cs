using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsTransferJournal;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsTransferJournal.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentsTransferJournal;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Nomenclature {
    /// <summary>
    /// Определяет форму ввода записи внутренней номенклатуры.
    /// </summary>
    public partial class EntryInplaceForm : BasePropertiesControl {
        #region Fields.
        /// <summary>
        /// Определяет уникальное имя формы.
        /// </summary>
        public static string UniqueName = "EntryInplaceForm_0000000067BD7BF0CC804EA49A7280F9456CB157";

        /// <summary>
        /// Определяет задействованное дело записи.
        /// </summary>
        private IObjectHolder _AffairHolder;
        #endregion


        #region Constructors.
        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        public EntryInplaceForm() {
            this.InitializeComponent();
            // This overrides the sender label text set in the designer with the localized resource
            // text.
            _EntryInplaceControl.TextSender = Resource.CopiedOffText;
        }
        #endregion


        #region Properties.
        /// <summary>
        /// Получает уникальное имя формы.
        /// </summary>
        protected override string FormUniqueName {
            get {
                return UniqueName;
            }
        }


        /// <summary>
        /// Получает имя создаваемой формы.
        /// </summary>
        protected override string CreationFormText {
            get {
                return Resource.EntryInplaceFormName;
            }
        }


        /// <summary>
        /// Получает список имен кнопок, которые следует скрыть.
        /// </summary>
        protected override string[] StandardActionNamesToHide {
            get {
                return new string[] { StandardActionNames.ActionDeleteObject };
            }
        }
        #endregion


        #region Overrided methods.
        /// <summary>
        /// Получает значение, указывающее, возможно ли сохранить данные контрола.
        /// </summary>
        public override bool CanSave {
            get {
                // An inactive form has not loaded its values and has nothing to validate, so it
                // never blocks saving.
                if (!this.Activated) {
                    return true;
                }
                return base.CanSave && _EntryInplaceControl.CanSave;
            }
        }


        /// <summary>
        /// Определяет, был ли контрол изменен как бы он ни был активен.
        /// </summary>
        public override bool Dirty {
            get {
                // Changes in the embedded entry control count as changes of the form.
                return base.Dirty || _EntryInplaceControl.Dirty;
            }
        }


        /// <summary>
        /// Устанавливает представление окна на сайте представления.
        /// </summary>
        /// <param name="viewSite"></param>
        public override void SetSite(IViewSite viewSite) {
            base.SetSite(viewSite);
            _EntryInplaceControl.SetSite(viewSite);
        }


        /// <summary>
        /// Инициализирует вновь созданный объект.
        /// </summary>
        /// <param name="newObject"></param>
        /// <param name="contextContainerAttribute"></param>
        /// <param name="objectSite"></param>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
            _EntryInplaceControl.InitNewObject(newObject, contextContainerAttribute, objectSite);
        }


        /// <summary>
        /// Активирует форму.
        /// </summary>
        protected override void ActivateRoutine() {
            base.ActivateRoutine();
            // Values are loaded on every activation, not when the object is loaded. The text boxes
            // stay empty until the form is activated.
            _LoadRecordValues();
        }


        /// <summary>
        /// Загружает объект.
        /// </summary>
        /// <param name="loadedObject"></param>
        /// <param name="objectSite"></param>
        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
            _EntryInplaceControl.LoadObject(loadedObject, contextContainerAttribute, objectSite);
        }


        /// <summary>
        /// Сохраняет объект.
        /// </summary>
        protected override void SaveRoutine() {
            // The base and the embedded control save first, so the display name below is built
            // from their current values.
            base.SaveRoutine();
            _EntryInplaceControl.Save();
            // Tome and page get their prefix only when filled. An empty box adds an empty string,
            // so the format still receives five arguments.
            ObjectHolder["Display name"].StringValue = string.Format(Resource.EntryDisplayNameFormat, _EntryInplaceControl.SenderEmployee, _TextBox_Affair.Text
                , _TextBox_Tome.Text != string.Empty ? string.Concat(Resource.Tome, _TextBox_Tome.Text) : string.Empty
                , _TextBox_Page.Text != string.Empty ? string.Concat(Resource.Page, _TextBox_Page.Text) : string.Empty
                , _EntryInplaceControl.Department);
            // The location text is written only when the affair was opened and has an ACL parent.
            // Otherwise the previous value is left as it was.
            if (_AffairHolder != null) {
                IObjectHolder parentAffairHolder = _AffairHolder.ACLParent;
                if (parentAffairHolder != null) {
                    ObjectHolder[Entry.Attributes.LocationAsText.Tag].StringValue = string.Format("{0} ({1})", _TextBox_Affair.Text, parentAffairHolder.DisplayName);
                }
            }
        }


        /// <summary>
        /// Сигнализирует о том, что сохранение объекта завершилось успешно.
        /// </summary>
        public override void SaveCompleted() {
            base.SaveCompleted();
            _EntryInplaceControl.SaveCompleted();
        }


        /// <summary>
        /// Активирует элемент управлея.
        /// </summary>
        public override void Activate() {
            base.Activate();
            _EntryInplaceControl.Activate();
        }


        /// <summary>
        /// Деактивирует элемент управления.
        /// </summary>
        public override void Deactivate() {
            base.Deactivate();
            _EntryInplaceControl.Deactivate();
        }


        /// <summary>
        /// Простое вложение контрола в контейнер полностью завершено.
        /// </summary>
        /// <param name="inplaceFormView"></param>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView) {
            base.InstallInContainerComplete(inplaceFormView);
            _EntryInplaceControl.InstallInContainerComplete(inplaceFormView);
        }


        /// <summary>
        /// Инициирует завершение работы контрола.
        /// </summary>
        public override void Shutdown() {
            base.Shutdown();
            _EntryInplaceControl.Shutdown();
            // Handlers are detached before the affair holder is disposed, so no handler runs
            // against a cleared holder.
            _UnadviseOnValuesChanged();
            Disposable.TryDisposeAndClear<IObjectHolder>(ref _AffairHolder);
        }


        /// <summary>
        /// Запрашивает возможность завершения работы.
        /// </summary>
        /// <param name="shutdownMode"></param>
        /// <returns></returns>
        public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode) {
            // The embedded control is asked first. Any answer other than CanShutdown is returned
            // at once, and the base is then not consulted.
            ShutdownStatus ss = _EntryInplaceControl.QueryShutdown(shutdownMode);
            if (ss != ShutdownStatus.Done) {
                return ss;
            }
            return base.QueryShutdown(shutdownMode);
        }
        #endregion


        #region Non-public methods.
        /// <summary>
        /// Загружает значения объекта "Запись внутренней номенклатуры".
        /// </summary>
        private void _LoadRecordValues() {
            IObjectPropertyHolder property = ObjectHolder[Record.Attributes.Tome.Tag];
            if (property != null && property.Exists) {
                _TextBox_Tome.Text = property.StringValue;
            }

            property = ObjectHolder[Record.Attributes.Page.Tag];
            if (property != null && property.Exists) {
                _TextBox_Page.Text = property.StringValue;
            }

            property = ObjectHolder[Record.Attributes.Affair.Tag];
            if (property != null && property.Exists) {
                // Only the display name attribute is requested for the affair. The holder is owned
                // by this form and is disposed in Shutdown.
                Disposable.TryDisposeAndClear<IObjectHolder>(ref _AffairHolder);
                _AffairHolder = property.OpenObject(new IAttributeDescriptionHolder[] { ObjectHolder.Category["Display name"] });
                if (_AffairHolder != null) {
                    _TextBox_Affair.Text = _AffairHolder.DisplayName;
                }
            }

            // Handlers are attached after the stored values are put into the text boxes, so
            // loading does not run the change handlers.
            _AdviseOnValuesChanged();
        }


        /// <summary>
        /// Связывается с событиями.
        /// </summary>
        private void _AdviseOnValuesChanged() {
            // Detaching first keeps repeated activations from attaching each handler twice.
            // Removal matches by target and method, so a new delegate instance removes the old
            // one.
            this._UnadviseOnValuesChanged();
            _EntryInplaceControl.DirtyChanged += new EventHandler(_EntryInplaceControl_DirtyChanged);
            _Button_Show.Click += new EventHandler(_Button_Show_Click);
            _TextBox_Tome.TextChanged += new EventHandler(_TextBox_Tome_TextChanged);
            _TextBox_Page.TextChanged += new EventHandler(_TextBox_Page_TextChanged);
        }


        /// <summary>
        /// Отсоединяет обработчики событий.
        /// </summary>
        private void _UnadviseOnValuesChanged() {
            _EntryInplaceControl.DirtyChanged -= new EventHandler(_EntryInplaceControl_DirtyChanged);
            _Button_Show.Click -= new EventHandler(_Button_Show_Click);
            _TextBox_Tome.TextChanged -= new EventHandler(_TextBox_Tome_TextChanged);
            _TextBox_Page.TextChanged -= new EventHandler(_TextBox_Page_TextChanged);
        }


        /// <summary>
        /// Обрабатает событие изменения признака dirty.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _EntryInplaceControl_DirtyChanged(object sender, EventArgs e) {
            base.RaiseDirtyChanged(e);
        }


        /// <summary>
        /// Открывает дело.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _Button_Show_Click(object sender, EventArgs e) {
            // The affair attribute must be present on the object before a form can be opened for
            // it.
            if (ObjectHolder == null || !ObjectHolder[Record.Attributes.Affair.Tag].Exists) {
                return;
            }
            IAttributeDescriptionHolder attributeHolder = ObjectHolder.Category[Record.Attributes.Affair.Tag];
            if (attributeHolder == null) {
                return;
            }
            // The form is shown modally and disposed as soon as it closes.
            using (IWindowForm form = FormManager.OpenForm(((ISessionHolder)ObjectHolder).Session, attributeHolder
                , ObjectHolder[Record.Attributes.Affair.Tag].OID, this, false)) {
                form.ShowModal();
            }
        }


        /// <summary>
        /// Обрабатывает событие изменения текста.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _TextBox_Tome_TextChanged(object sender, EventArgs e) {
            // "Tome" must match the attribute name that the base class updates from this text box.
            base.ProcessStringValueChanged(_TextBox_Tome, "Tome");
        }


        /// <summary>
        /// Обрабатывает событие изменения текста.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _TextBox_Page_TextChanged(object sender, EventArgs e) {
            // "Page" must match the attribute name that the base class updates from this text box.
            base.ProcessStringValueChanged(_TextBox_Page, "Page");
        }
        #endregion
    }
}
