using System;
using System.ComponentModel;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution
{
    using Dravodor.JalmeZo.EDMS.Plugins.License;
    using Interfaces.Routes.Resolution;
    using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;

    /// <summary>
    /// Форма, показывающая список элементов контейнера в том же окне, которе и ее родительская форма.
    /// Все действия формы перекроены в сторону наложения резолюций.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ResolutionsInplaceContainerForm : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm.PreviewInplaceContainerForm, IResolutionsInplaceContainerForm
    {
        #region Поля

        /// <summary>
        /// Уникальное имя для показа в общем списке.
        /// </summary>
        public static readonly string UniqueName = typeof(ResolutionsInplaceContainerForm).ToString();

        #endregion


        #region Конструкторы

        /// <summary>
        /// Создает новый экземпляров объекта картотечного окна резолюций.
        /// </summary>
        public ResolutionsInplaceContainerForm()
        {
            InitializeComponent();
        }

        #endregion


        #region Свойтсва

        /// <summary>
        /// Атрибут, по которому осуществляется выборка дочерних объектов.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // With no document bound there is no attribute to select child objects by.
                if (ObjectHolder == null) return null;

                return ObjectHolder.Category[ResolutionDocument.Attributes.Resolutions.Tag];
            }
        }

        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        #endregion


        #region Открытые методы

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
        }

        /// <summary>
        /// Активировать форму.
        /// </summary>
        public override void Activate()
        {
            // Objects are reloaded only after the base activation has finished.
            base.Activate();

            // Загружаем объекты.
            ObjectContainerControl.Reload();
        }

        /// <summary>
        /// Инициализация кнопок действий контейнера
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
        }

        /// <summary>
        /// Содержит действия, выполняемые после активации плагина резолюций.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            // Before activation only the base class state applies; enabling and relabeling wait
            // until the form is activated.
            if (!Activated)
                return;

            IAction CreateButton = _FindActionByName(InplaceForm.Actions.CreateObject);
            IAction DeleteReferencesButton = _FindActionByName(InplaceForm.Actions.DeleteObjectsReferences);
            IAction OpenObjectsButton = _FindActionByName(InplaceForm.Actions.OpenObjects);
            IAction MoveToFolder = _FindActionByName(InplaceForm.Actions.MoveToFolder);

            // A new document that is not yet saved cannot take resolutions, so Create stays
            // disabled whatever the licence or group membership.
            if (!IsNew)
            {
                Licensing licensing = new Licensing(Session);
                // The group check uses the session of the document being shown, not the session
                // the licence is read from.
                bool[] userInGroups = ((ISessionHolder)ObjectHolder).Session.IsUserInGroups(new OID[] {
                                                                 Groups.ExecutionOperators,
                                                                 Groups.CanSetResolution,
                                                                 Groups.Registers,
                                                                 Groups.CanPrepareResolution });
                // Any one of the four groups is enough. The indices follow the order of the OID
                // array above, so reordering that array means updating these indices.
                bool canSetMixResolution = (userInGroups[0] /*исполнители*/) ||
                                           (userInGroups[1] /*имеют право накладывать резолюции*/) ||
                                            userInGroups[2] /*регистраторы*/ ||
                                            userInGroups[3]/*могут создавать проекты резолюций*/;

                // Both the resolutions licence and membership in at least one of the groups are
                // required.
                if (CreateButton != null)
                    CreateButton.Enabled = licensing.Resolutions && canSetMixResolution;
            }
            else
            {
                if (CreateButton != null) CreateButton.Enabled = false;
            }

            // Texts and images are reassigned on every update so the resolution wording replaces
            // the generic labels set by the base class.
            if (CreateButton != null)
            {
                CreateButton.Text = Resource._ActionAdd_Text;
                CreateButton.Image = Resource.Наложение_резолюции;
                CreateButton.Description = Resource._ActionAdd_Text;
            }
            if (DeleteReferencesButton != null)
            {
                DeleteReferencesButton.Description = DeleteReferencesButton.Text = Resource._ActionDelete_Text;
                DeleteReferencesButton.Image = Resource.ResolutionDelete;
            }
            if (OpenObjectsButton != null)
            {
                OpenObjectsButton.Text = Resource._ActionEdit_Text;
                OpenObjectsButton.Image = Resource.ResolutionOpen;
                OpenObjectsButton.Description = Resource._ActionEdit_Text;
            }
            // Moving to a folder does not apply to resolutions, so the action is hidden rather
            // than disabled.
            if (MoveToFolder != null)
                MoveToFolder.Visible = false;
        }

        /// <summary>
        /// Ищет операцию по ее имени.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            // Returns null while no action manager is set; every caller checks the result for
            // null.
            if (_ActionManager == null) return null;

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Получить представляемый формой органа управления.
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Создание нового резолюции
        /// </summary>
        public override void CreateObject()
        {
            // A null helper makes the creator build its own helper over this document and dispose
            // it when done.
            ResolutionCreator creator = new ResolutionCreator(this.ObjectHolder, null);
            creator.Create();
        }

        /// <summary>
        /// Текст вопроса удаления объектов.
        /// </summary>
        protected override string DeleteObjectsMessageBoxText
        {
            get
            {
                // The plural question is used only when more than one row is selected; zero or one
                // row gets the singular text.
                if (ObjectContainerControl.Selection.GetSelectedRowCount() > 1)
                    return Resource.DeleteResolutions;
                else
                    return Resource.DeleteResolution;
            }
        }

        /// <summary>
        /// Заголовок вопроса удаления объектов.
        /// </summary>
        protected override string DeleteObjectsMessageBoxCaption
        {
            get
            {
                return Resource.ResolutionsInplaceContainerForm_Name;
            }
        }

        /// <summary>
        /// Создает новую резолюцию через действие создания объекта.
        /// </summary>
        public void DoCreateNewResolution()
        {
            // Creation goes through the registered create action rather than calling CreateObject
            // directly. If the action is not found, nothing happens.
            FUIS.Action ApartmentCreateNew = _FindFUISActionByName(InplaceForm.Actions.CreateObject);
            if (ApartmentCreateNew != null)
                ApartmentCreateNew.Do();
        }

        /// <summary>
        /// Ищет операцию по ее имени.
        /// </summary>
        private FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null) return null;

            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Запускает действие по его имени.
        /// </summary>
        /// <param name="actionUniqueName"> Имя действия </param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        #endregion


        #region Защищенные методы

        /// <summary>
        /// Компоненты.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Освободить занятые ресурсы
        /// </summary>
        /// <param name="disposing">Истина, если управляемые ресурсы должны быть освобождены, иначе - ложь.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Закрытые методы

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ResolutionsInplaceContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ResolutionsInplaceContainerForm";
            this.Size = new System.Drawing.Size(483, 408);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
