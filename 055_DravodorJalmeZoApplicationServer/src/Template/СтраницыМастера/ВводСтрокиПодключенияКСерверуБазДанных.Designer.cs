namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
    internal partial class ВводСтрокиПодключенияКСерверуБазДанных
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ВводСтрокиПодключенияКСерверуБазДанных));
            this.label1 = new System.Windows.Forms.Label();
            this._ТекстовоеПолеСтрокиПодключения = new System.Windows.Forms.TextBox();
            this._ПоставщикОшибок = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ПоставщикОшибок)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _ТекстовоеПолеСтрокиПодключения
            // 
            resources.ApplyResources(this._ТекстовоеПолеСтрокиПодключения, "_ТекстовоеПолеСтрокиПодключения");
            this._ТекстовоеПолеСтрокиПодключения.Name = "_ТекстовоеПолеСтрокиПодключения";
            this._ТекстовоеПолеСтрокиПодключения.TextChanged += new System.EventHandler(this._ТекстовоеПолеСтрокиПодключения_TextChanged);
            // 
            // _ПоставщикОшибок
            // 
            this._ПоставщикОшибок.ContainerControl = this;
            // 
            // ВводСтрокиПодключенияКСерверуБазДанных
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ТекстовоеПолеСтрокиПодключения);
            this.Controls.Add(this.label1);
            this.Name = "ВводСтрокиПодключенияКСерверуБазДанных";
            this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Properties.Resources.Rename_Glamour;
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ВводСтрокиПодключенияКСерверуБазДанных_ShowPage);
            this.ValidatedPage += new System.EventHandler(this.ВводСтрокиПодключенияКСерверуБазДанных_ValidatedPage);
            this.ResetPage += new System.EventHandler(this.ВводСтрокиПодключенияКСерверуБазДанных_ResetPage);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this._ТекстовоеПолеСтрокиПодключения, 0);
            ((System.ComponentModel.ISupportInitialize)(this._ПоставщикОшибок)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _ТекстовоеПолеСтрокиПодключения;
        private System.Windows.Forms.ErrorProvider _ПоставщикОшибок;
    }
}
