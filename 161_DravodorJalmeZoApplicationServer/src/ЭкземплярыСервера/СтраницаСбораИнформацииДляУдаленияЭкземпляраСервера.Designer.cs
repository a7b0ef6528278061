namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
    partial class СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components= null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose( bool disposing)
        {
            if( disposing && (this.components != null))
                this.components.Dispose();

            base.Dispose( disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера));
            ((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
            this.SuspendLayout();
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера_ShowPage);
            this.ValidatedPage += new System.EventHandler(this.СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера_ValidatedPage);
            this.ResetPage += new System.EventHandler(this.СтраницаСбораИнформацииДляУдаленияЭкземпляраСервера_ResetPage);
            ((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
