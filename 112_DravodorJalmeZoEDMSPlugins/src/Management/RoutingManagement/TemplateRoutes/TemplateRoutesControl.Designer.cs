namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes
{
    partial class TemplateRoutesControl
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox _TemplateRoutesGroupBox;
        private System.Windows.Forms.PictureBox _TemplateRoutesPictureBox;
        private System.Windows.Forms.LinkLabel _TemplateRoutesLinkLabel;
        private System.Windows.Forms.LinkLabel _WizardLinkLabel;
        private System.Windows.Forms.LinkLabel _ErrorsLinkLabel;
        
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Код, автоматически созданный конструктором компонентов
        
        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateRoutesControl));
            this._TemplateRoutesGroupBox = new System.Windows.Forms.GroupBox();
            this._ErrorsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._WizardLinkLabel = new System.Windows.Forms.LinkLabel();
            this._TemplateRoutesLinkLabel = new System.Windows.Forms.LinkLabel();
            this._TemplateRoutesPictureBox = new System.Windows.Forms.PictureBox();
            this._TemplateRoutesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._TemplateRoutesPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _TemplateRoutesGroupBox
            // 
            resources.ApplyResources(this._TemplateRoutesGroupBox, "_TemplateRoutesGroupBox");
            this._TemplateRoutesGroupBox.Controls.Add(this._ErrorsLinkLabel);
            this._TemplateRoutesGroupBox.Controls.Add(this._WizardLinkLabel);
            this._TemplateRoutesGroupBox.Controls.Add(this._TemplateRoutesLinkLabel);
            this._TemplateRoutesGroupBox.Controls.Add(this._TemplateRoutesPictureBox);
            this._TemplateRoutesGroupBox.Name = "_TemplateRoutesGroupBox";
            this._TemplateRoutesGroupBox.TabStop = false;
            // 
            // _ErrorsLinkLabel
            // 
            resources.ApplyResources(this._ErrorsLinkLabel, "_ErrorsLinkLabel");
            this._ErrorsLinkLabel.Name = "_ErrorsLinkLabel";
            this._ErrorsLinkLabel.TabStop = true;
            // 
            // _WizardLinkLabel
            // 
            resources.ApplyResources(this._WizardLinkLabel, "_WizardLinkLabel");
            this._WizardLinkLabel.Name = "_WizardLinkLabel";
            this._WizardLinkLabel.TabStop = true;
            // 
            // _TemplateRoutesLinkLabel
            // 
            resources.ApplyResources(this._TemplateRoutesLinkLabel, "_TemplateRoutesLinkLabel");
            this._TemplateRoutesLinkLabel.Name = "_TemplateRoutesLinkLabel";
            this._TemplateRoutesLinkLabel.TabStop = true;
            // 
            // _TemplateRoutesPictureBox
            // 
            resources.ApplyResources(this._TemplateRoutesPictureBox, "_TemplateRoutesPictureBox");
            this._TemplateRoutesPictureBox.Name = "_TemplateRoutesPictureBox";
            this._TemplateRoutesPictureBox.TabStop = false;
            // 
            // TemplateRoutesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TemplateRoutesGroupBox);
            this.Name = "TemplateRoutesControl";
            this._TemplateRoutesGroupBox.ResumeLayout(false);
            this._TemplateRoutesGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._TemplateRoutesPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
