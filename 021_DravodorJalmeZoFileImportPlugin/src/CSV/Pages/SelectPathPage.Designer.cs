using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Dravodor.TemplateLibrary.CSV;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV.Pages
{
    public partial class SelectPathPage
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPathPage));
            this.textBox_Path = new System.Windows.Forms.TextBox();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.cbImpSep = new System.Windows.Forms.ComboBox();
            this.labImpSep = new System.Windows.Forms.Label();
            this._LinkToEmployeeImportTemplate = new Dravodor.FUIS.Controls.LabelEx();
            this._LinkToAccountOptions = new Dravodor.FUIS.Controls.LabelEx();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox_Path
            // 
            resources.ApplyResources(this.textBox_Path, "textBox_Path");
            this.textBox_Path.Name = "textBox_Path";
            this.textBox_Path.TextChanged += new System.EventHandler(this.textBox_Path_TextChanged);
            // 
            // btnSelectPath
            // 
            resources.ApplyResources(this.btnSelectPath, "btnSelectPath");
            this.btnSelectPath.ImageKey = Resource.NoDepartmentProperty;
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // cbImpSep
            // 
            resources.ApplyResources(this.cbImpSep, "cbImpSep");
            this.cbImpSep.FormattingEnabled = true;
            this.cbImpSep.Items.AddRange(new object[] {
            resources.GetString("cbImpSep.Items"),
            resources.GetString("cbImpSep.Items1")});
            this.cbImpSep.Name = "cbImpSep";
            this.cbImpSep.VisibleChanged += new System.EventHandler(this.cbImpSep_VisibleChanged);
            // 
            // labImpSep
            // 
            resources.ApplyResources(this.labImpSep, "labImpSep");
            this.labImpSep.ImageKey = Resource.NoDepartmentProperty;
            this.labImpSep.Name = "labImpSep";
            // 
            // _LinkToEmployeeImportTemplate
            // 
            resources.ApplyResources(this._LinkToEmployeeImportTemplate, "_LinkToEmployeeImportTemplate");
            this._LinkToEmployeeImportTemplate.ForeColor = System.Drawing.Color.Blue;
            this._LinkToEmployeeImportTemplate.ImageKey = Resource.NoDepartmentProperty;
            this._LinkToEmployeeImportTemplate.LinkColor = System.Drawing.Color.Blue;
            this._LinkToEmployeeImportTemplate.Name = "_LinkToEmployeeImportTemplate";
            this._LinkToEmployeeImportTemplate.ReadOnly = false;
            this._LinkToEmployeeImportTemplate.Click += new System.EventHandler(this._LinkToEmployeeImportTemplate_Click);
            // 
            // _LinkToAccountOptions
            // 
            resources.ApplyResources(this._LinkToAccountOptions, "_LinkToAccountOptions");
            this._LinkToAccountOptions.ForeColor = System.Drawing.Color.Blue;
            this._LinkToAccountOptions.ImageKey = Resource.NoDepartmentProperty;
            this._LinkToAccountOptions.LinkColor = System.Drawing.Color.Blue;
            this._LinkToAccountOptions.Name = "_LinkToAccountOptions";
            this._LinkToAccountOptions.ReadOnly = false;
            this._LinkToAccountOptions.TabStop = true;
            this._LinkToAccountOptions.Click += new System.EventHandler(this._LinkToAccountOptions_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "csv";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SelectPathPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LinkToAccountOptions);
            this.Controls.Add(this._LinkToEmployeeImportTemplate);
            this.Controls.Add(this.labImpSep);
            this.Controls.Add(this.cbImpSep);
            this.Controls.Add(this.btnSelectPath);
            this.Controls.Add(this.textBox_Path);
            this.Name = "SelectPathPage";
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectPathPage_ValidatePage);
            this.ValidatedPage += new System.EventHandler(this.SelectPathPage_ValidatedPage);
            this.Load += new System.EventHandler(this.SelectPathPage_Load);
            this.Controls.SetChildIndex(this.textBox_Path, 0);
            this.Controls.SetChildIndex(this.btnSelectPath, 0);
            this.Controls.SetChildIndex(this.cbImpSep, 0);
            this.Controls.SetChildIndex(this.labImpSep, 0);
            this.Controls.SetChildIndex(this._LinkToEmployeeImportTemplate, 0);
            this.Controls.SetChildIndex(this._LinkToAccountOptions, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox_Path;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.Label labImpSep;
        public System.Windows.Forms.ComboBox cbImpSep;
        private Dravodor.FUIS.Controls.LabelEx _LinkToEmployeeImportTemplate;
        private Dravodor.FUIS.Controls.LabelEx _LinkToAccountOptions;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
