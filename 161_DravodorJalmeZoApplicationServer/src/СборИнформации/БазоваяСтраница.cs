using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации
{
    /// <summary>
    /// Страница сбора информации о настройках сервера JalmeZo
    /// </summary>
    internal class БазоваяСтраница : БазоваяСтраницаВыполненияФоновойЗадачи
    {
        public БазоваяСтраница()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplies the text for internal errors of the background task, shared by every page
        /// derived from this class.
        /// </summary>
        protected override string ПолучитьСообщениеОВнутреннейОшибке()
        {

            return Properties.LocalizableResources.RequiredInformationGatheringInternalError;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true; the base Dispose always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(БазоваяСтраница));
            ((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
            this.SuspendLayout();
            // 
            // МеткаОписанияДействия
            // 
            resources.ApplyResources(this.МеткаОписанияДействия, "МеткаОписанияДействия");
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "БазоваяСтраница";
            this.PageTitleImage =  global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.ZoomHS;
            ((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
