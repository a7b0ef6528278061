/*
 * Specializes the in-place object container form for choosing objects. The form stays enabled only
 * inside a container whose form context includes SelectionProvider. If the object has no value for
 * its container attribute, it falls back to the category's Documents attribute. It always shows
 * the search panel, searches by the category's display attribute and reports virtuality as off. It
 * adds a close-form action whose button shows only in a window form context; performing it asks
 * the context form to shut down unless the user cancels the save query.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Форма визуализации данных контейнера
    /// Мягко интегрируется в общую структуру плагинов
    /// </summary>
    public class ObjectContainerSelectionForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ObjectContainerSelectionForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base install runs first; then the view is disabled when the container's FormContext
        /// flags lack SelectionProvider, tested with a bitwise AND against zero. Without a
        /// container the view keeps its state.
        /// </summary>
        public override void InstallInContainerComplete(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            if (InplaceFormCollectionContainer != null)
            {
                if ((InplaceFormCollectionContainer.FormContext & Plugins.Forms.FormContext.SelectionProvider) == 0)
                {
                    inplaceFormView.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The Documents attribute replaces ContainerAttribute only when the current one has no
        /// value and the category defines Documents. This happens before base.Init so that the base
        /// setup uses the chosen attribute.
        /// </summary>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            if (objectHolder[ContainerAttribute.Name] == null)
            {
                IAttributeDescriptionHolder description = objectHolder.Category[Folder.Attributes.Documents.Tag];
                if (description != null)
                    ContainerAttribute = description;
            }
            base.Init(objectHolder, objectSite, creation);
        }

        /// <summary>
        /// Base settings load first, and the search panel is then shown regardless of what they
        /// set.
        /// </summary>
        public override void LoadComponentSettings()
        {
            base.LoadComponentSettings();
            // первоначальная загрузка панели поиска
            SearchPanelVisible = true;
        }

        /// <summary>
        /// After the base creates the search controls, the search attribute is set to the
        /// category's display attribute; nothing is set when the control or the object holder is
        /// null.
        /// </summary>
        protected override void _CreateSearchComponents()
        {
            base._CreateSearchComponents();
            if (_SearchControl != null)
            {
                if (ObjectHolder != null)
                {
                    _SearchControl.SearchSelectedAttributeName = ObjectHolder.Category.DisplayAttribute.Name;
                }
            }
        }

        /// <summary>
        /// A static field, not a constant; ActionPerform, UpdateActionsButtons and
        /// ObjectContainerSelectionFormActions all match on this value.
        /// </summary>
        public static String ActionCloseFormName = "CloseForm";

        /// <summary>
        /// The wait cursor is shown for the whole call. It does nothing without a view site or
        /// context form, and Shutdown runs only when QueryShutdown with QuerySaveChanges returns
        /// something other than UserCancel.
        /// </summary>
        private void _ActionCloseForm_Perform()
        {
            using (new FUIS.SystemWaitCursor())
            {
                if(this.ViewSite != null)
                {
                    IForm contextForm = this.ViewSite.ContextForm;
                    if (contextForm == null)
                        return;

                    if (contextForm.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel)
                    {
                        contextForm.Shutdown();
                    }
                }
            }
        }

        /// <summary>
        /// Visibility of the close button is set before the base update runs.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            IAction action = _FindActionByName(ActionCloseFormName);
            if (action != null)
                action.Visible = ViewContext == ViewContext.WindowForm;

            base.UpdateActionsButtons();
        }

        /// <summary>
        /// Returns null when no action manager exists yet, so callers must check for null.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Always false; values assigned through the setter are ignored.
        /// </summary>
        public override bool VirtualityEnabled
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        #region IFormView Members

        /// <summary>
        /// The base handler always runs first, including for the close action, before this form
        /// checks for its own name.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionCloseFormName)
            {
                _ActionCloseForm_Perform();
                return;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        /// <param name="disposing">Освобождать ли ресурсы</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when disposing is true; base.Dispose
            // runs in both cases.
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the components container that Dispose releases and sets font-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

    }
}
