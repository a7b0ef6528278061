using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class CollaboratorsInplaceForm 
        : 
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceForm
    {
        /// <summary>
        /// Конструктор формы
        /// </summary>
        public CollaboratorsInplaceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Освобождение ресурсов формы
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация компонентов формы
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // _ObjectContainerControl
            // 
            this._ObjectContainerControl.Size = new System.Drawing.Size(438, 370);
            // 
            // CollaboratorsInplaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CollaboratorsInplaceForm";
            ((IPersistComponentSettings)this).LoadComponentSettings();
            this.ResumeLayout(false);

        }

        #region Declaration
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
