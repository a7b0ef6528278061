namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes
{
    partial class ErrorTemplateRoutesForm
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.ListView _TemplateRoutesListView;
        private System.Windows.Forms.ColumnHeader _Name;
        private System.Windows.Forms.ColumnHeader _ID;
        private System.Windows.Forms.ColumnHeader _Info;
        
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
        
        #region Код, автоматически созданный конструктором форм Windows
        
        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorTemplateRoutesForm));
            this._OKButton = new System.Windows.Forms.Button();
            this._TemplateRoutesListView = new System.Windows.Forms.ListView();
            this._Name = new System.Windows.Forms.ColumnHeader();
            this._ID = new System.Windows.Forms.ColumnHeader();
            this._Info = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _TemplateRoutesListView
            // 
            resources.ApplyResources(this._TemplateRoutesListView, "_TemplateRoutesListView");
            this._TemplateRoutesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._Name,
            this._ID,
            this._Info});
            this._TemplateRoutesListView.FullRowSelect = true;
            this._TemplateRoutesListView.HideSelection = false;
            this._TemplateRoutesListView.MultiSelect = false;
            this._TemplateRoutesListView.Name = "_TemplateRoutesListView";
            this._TemplateRoutesListView.UseCompatibleStateImageBehavior = false;
            this._TemplateRoutesListView.View = System.Windows.Forms.View.Details;
            // 
            // _Name
            // 
            resources.ApplyResources(this._Name, "_Name");
            // 
            // _ID
            // 
            resources.ApplyResources(this._ID, "_ID");
            // 
            // _Info
            // 
            resources.ApplyResources(this._Info, "_Info");
            // 
            // ErrorTemplateRoutesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this._OKButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TemplateRoutesListView);
            this.Controls.Add(this._OKButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorTemplateRoutesForm";
            this.Load += new System.EventHandler(this.ErrorTemplateRoutesForm_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
