using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsTransferJournal.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentsTransferJournal;
using Dravodor.ImageScanning;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentsTransferJournal
{
    /// <summary>
    /// Встраиваемая форма "Входящие документы"
    /// </summary>
    public class EntryInplaceForm : BasePropertiesControl
    {
        #region Компоненты

        private System.ComponentModel.IContainer components = null;
        private EntryInplaceControl _EntryInplaceControl;
        private GroupBox _GroupBox;

        /// <summary>
        /// Освобождает используемые ресурсы
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryInplaceForm));
            this._EntryInplaceControl = new EntryInplaceControl();
            this._GroupBox = new GroupBox();
            this._GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _EntryInplaceControl
            // 
            resources.ApplyResources(this._EntryInplaceControl, "_EntryInplaceControl");
            this._EntryInplaceControl.FormManager = null;
            this._EntryInplaceControl.Name = "_EntryInplaceControl";
            this._EntryInplaceControl.ShowDepartment = true;
            this._EntryInplaceControl.ShowRetunedData = true;
            // 
            // _GroupBox
            // 
            this._GroupBox.Controls.Add(this._EntryInplaceControl);
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // EntryInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox);
            this.Name = "EntryInplaceForm";
            this._GroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion


        #region Свойства

        /// <summary>
        /// Возвращает узнаваемое имя формы
        /// </summary>
        public static string UniqueName = "EntryInplaceForm_0000000088FB8159BA5040D4A94AA8B3E717B20D";

        /// <summary>
        /// Возвращает узнаваемое имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                    return UniqueName;
            }
        }

        /// <summary>
        /// Возвращает заголовок, которым необходимо обозначать форму создания объекта
        /// </summary>
        protected override string CreationFormText
        {
            get
            {
                return Resources.EntryInplaceFormName;
            }
        }

        /// <summary>
        /// Возвращает действия по умолчанию из перечня действий, которые не имеют смысла для
        /// данной формы и не должны виднны пользователю.
        /// Для формы создания Нового объекта
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                return new string []
                {
                    StandardActionNames.ActionDeleteObject
                };
            }
        }

        /// <summary>
        /// Возвращает истину, если форма готова к выполнению действия по сохранению изменений в атрибутах объекта.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                // An inactive form never blocks saving, so the embedded control is checked only
                // while it is active.
                if (!this.Activated)
                    return true;

                // Both the base form and the embedded control must agree before a save.
                return base.CanSave
                    && _EntryInplaceControl.CanSave;
            }
        }

        /// <summary>
        /// Возвращает истину, если изменились атрибуты объекта и надо его сохранить
        /// </summary>
        public override bool Dirty
        {
            get
            {
                // Changes in the embedded control mark the whole form as changed even if the base
                // form has none.
                return base.Dirty || _EntryInplaceControl.Dirty;

            }
        }

        #endregion


        #region Методы

        /// <summary>
        /// Конструктор
        /// </summary>
        public EntryInplaceForm()
        {
            InitializeComponent();

            // Forwards the control's change notices so the host sees the form as changed.
            this._EntryInplaceControl.DirtyChanged += new EventHandler(_EntryInplaceControl_DirtyChanged);
        }

        /// <summary>
        /// Вызывается при установке серверного объекта
        /// </summary>
        public override void SetSite(IViewSite viewSite)
        {
            base.SetSite(viewSite);

            // The base form is set up first, then the embedded control gets the same site.
            _EntryInplaceControl.SetSite(viewSite);
        }

        /// <summary>
        /// Вызывается перед выводом на экран формы для работы с новым объектом
        /// </summary>
        /// <param name="newObject">Объект, для работы с которым требуется создать представление.</param>
        /// <param name="contextContainerAttribute">Атрибут папки, при создании нового объекта
        /// или атрибут объекта, из состава которого выбирается новый объект.
        /// В случае создания в контексте admin - соответствует null</param>
        /// <param name="objectSite">Представление, в котором необходимо разместить представление нового объекта</param>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);

            _EntryInplaceControl.InitNewObject(newObject, contextContainerAttribute, objectSite);
        }

        /// <summary>
        /// Вызывается перед выводом на экран формы с загружанным объектом
        /// </summary>
        /// <param name="loadedObject">Объект, к которому следует обеспечить доступ посредством представления</param>
        /// <param name="contextContainerAttribute">Атрибут папки, в которую должен быть помещен объект фоенменра</param>
        /// <param name="objectSite">Представление, в котором необходимо разместить представление объекта</param>
        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);

            _EntryInplaceControl.LoadObject(loadedObject, contextContainerAttribute, objectSite);
        }


        /// <summary>
        /// Вызывается при выполнении сохранения рабочего объекта процесса 
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            // The control saves its fields before the receiver is read, so the copy below uses the
            // value just saved.
            _EntryInplaceControl.Save();

            //Тут записывается получатель документа, в LocationAsText
            this.ObjectHolder[Entry.Attributes.LocationAsText.Tag].StringValue
                = _EntryInplaceControl.RecieverEmployee;
        }

        /// <summary>
        /// Вызывается после завершения действия сохранения
        /// При необходимости можно вывести если были ошибки при выполнении действия сохранения.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            _EntryInplaceControl.SaveCompleted();

        }

        /// <summary>
        /// Вызывается при активизации объекта
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            _EntryInplaceControl.Activate();
        }

        /// <summary>
        /// Вызывается при деактивизации объекта
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate ();

            _EntryInplaceControl.Deactivate();
        }

        /// <summary>
        /// Вызывается при установке формы в представление
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            _EntryInplaceControl.InstallInContainerComplete(inplaceFormView);
        }

        /// <summary>
        /// Вызывается при закрытии формы объекта
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            _EntryInplaceControl.Shutdown();
        }

        /// <summary>
        /// Вызывается в случае запроса пользователем завершения работы
        /// или завершения работы системы
        /// </summary>
        public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            // The embedded control is asked first; any answer other than Allow stops shutdown
            // before the base form is asked.
            ShutdownStatus status = _EntryInplaceControl.QueryShutdown(shutdownMode);
            if (status != ShutdownStatus.Done)
                return status;

            return base.QueryShutdown(shutdownMode);
        }

        /// <summary>
        /// Вызывается при изменении данных встроенного элемента
        /// </summary>
        private void _EntryInplaceControl_DirtyChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(e);
        }

        #endregion


    }
}
