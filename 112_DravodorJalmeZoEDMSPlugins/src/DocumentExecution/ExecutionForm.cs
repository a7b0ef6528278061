/*
 * A property form derived from BasePropertiesControl that supplies its own icon and unique name.
 * Activation, shutdown and disposal go straight to the base class. Its only state of its own is
 * the designer components container, which the constructor creates through InitializeComponent and
 * Dispose releases.
 */
using System.Windows.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using System.Reflection.Emit;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Registration;
using System.Media;
using System.Resources;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using System.ComponentModel;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentExecution
{
    [ToolboxItem(false), Browsable(false)]
    internal class ExecutionForm : BasePropertiesControl
    {
        /// <summary>
        /// Конструктор формы исполнения поручений.
        /// </summary>
        public ExecutionForm()
            : base()
        {
            InitializeComponent();
        }

        #region IForm Members

        public override Icon FormIcon
        {
            // The icon always comes from the resource, whatever was assigned before.
            get { return Resource.icon_ExecutionForm; }
            // Values assigned through the setter are discarded.
            set { }
        }

        #endregion IForm Members

        /// <summary>
        /// Returns null rather than throwing when no action manager is present; otherwise the
        /// lookup by name is left to the manager.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null) return null;
            return _ActionManager.FindAction(name);
        }

        protected override string FormUniqueName
        {
            // Ties this form to the name kept by ExecutionFormInfo.
            get { return ExecutionFormInfo.UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
        }

        #region IForm

        /// <summary>
        /// Последующеее освобождение ресурсов. Формы обязательно надо закрывать.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }
        #endregion IForm

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true, and before the base
            // class disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code for Component Designer

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Called once from the constructor; it creates the container that Dispose later releases
        /// and sets font-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion Code for Component Designer
    }
}
