namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
    internal partial class Базовая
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Базовая));
            this._Логотип = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._Логотип)).BeginInit();
            this.SuspendLayout();
            // 
            // _Логотип
            // 
            resources.ApplyResources(this._Логотип, "_Логотип");
            this._Логотип.Name = "_Логотип";
            this._Логотип.TabStop = false;
            // 
            // Базовая
            // 
            this.Controls.Add(this._Логотип);
            this.Name = "Базовая";
            this.Controls.SetChildIndex(this._Логотип, 0);
            ((System.ComponentModel.ISupportInitialize)(this._Логотип)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox _Логотип;
    }
}
