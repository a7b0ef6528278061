namespace ClickOnceSetupManager
{
    partial class SetupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._TextBoxSrcFile = new System.Windows.Forms.TextBox();
            this._ButtonBrowse = new System.Windows.Forms.Button();
            this._TextBoxNetworkPath = new System.Windows.Forms.TextBox();
            this._ButtonSetup = new System.Windows.Forms.Button();
            this.openFileDialogApp = new System.Windows.Forms.OpenFileDialog();
            this.label3 = new System.Windows.Forms.Label();
            this._TextBoxCert = new System.Windows.Forms.TextBox();
            this._ButtonBrowsePfxKey = new System.Windows.Forms.Button();
            this._TextBoxCertPsw = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.openFileDialogCert = new System.Windows.Forms.OpenFileDialog();
            this._TextBoxResult = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._LabelResult = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.errorProvider1.SetError(this.label1, resources.GetString("label1.Error"));
            this.errorProvider1.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.errorProvider1.SetError(this.label2, resources.GetString("label2.Error"));
            this.errorProvider1.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.Name = "label2";
            // 
            // _TextBoxSrcFile
            // 
            resources.ApplyResources(this._TextBoxSrcFile, "_TextBoxSrcFile");
            this.errorProvider1.SetError(this._TextBoxSrcFile, resources.GetString("_TextBoxSrcFile.Error"));
            this.errorProvider1.SetIconAlignment(this._TextBoxSrcFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxSrcFile.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._TextBoxSrcFile, ((int)(resources.GetObject("_TextBoxSrcFile.IconPadding"))));
            this._TextBoxSrcFile.Name = "_TextBoxSrcFile";
            this._TextBoxSrcFile.TextChanged += new System.EventHandler(this._TextBoxSrcFile_TextChanged);
            // 
            // _ButtonBrowse
            // 
            resources.ApplyResources(this._ButtonBrowse, "_ButtonBrowse");
            this.errorProvider1.SetError(this._ButtonBrowse, resources.GetString("_ButtonBrowse.Error"));
            this.errorProvider1.SetIconAlignment(this._ButtonBrowse, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonBrowse.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._ButtonBrowse, ((int)(resources.GetObject("_ButtonBrowse.IconPadding"))));
            this._ButtonBrowse.Name = "_ButtonBrowse";
            this._ButtonBrowse.UseVisualStyleBackColor = true;
            this._ButtonBrowse.Click += new System.EventHandler(this._ButtonBrowse_Click);
            // 
            // _TextBoxNetworkPath
            // 
            resources.ApplyResources(this._TextBoxNetworkPath, "_TextBoxNetworkPath");
            this.errorProvider1.SetError(this._TextBoxNetworkPath, resources.GetString("_TextBoxNetworkPath.Error"));
            this.errorProvider1.SetIconAlignment(this._TextBoxNetworkPath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxNetworkPath.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._TextBoxNetworkPath, ((int)(resources.GetObject("_TextBoxNetworkPath.IconPadding"))));
            this._TextBoxNetworkPath.Name = "_TextBoxNetworkPath";
            this._TextBoxNetworkPath.TextChanged += new System.EventHandler(this._TextBoxNetworkPath_TextChanged);
            // 
            // _ButtonSetup
            // 
            resources.ApplyResources(this._ButtonSetup, "_ButtonSetup");
            this.errorProvider1.SetError(this._ButtonSetup, resources.GetString("_ButtonSetup.Error"));
            this.errorProvider1.SetIconAlignment(this._ButtonSetup, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonSetup.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._ButtonSetup, ((int)(resources.GetObject("_ButtonSetup.IconPadding"))));
            this._ButtonSetup.Name = "_ButtonSetup";
            this._ButtonSetup.UseVisualStyleBackColor = true;
            this._ButtonSetup.Click += new System.EventHandler(this._ButtonSetup_Click);
            // 
            // openFileDialogApp
            // 
            resources.ApplyResources(this.openFileDialogApp, "openFileDialogApp");
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.errorProvider1.SetError(this.label3, resources.GetString("label3.Error"));
            this.errorProvider1.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
            this.label3.Name = "label3";
            // 
            // _TextBoxCert
            // 
            resources.ApplyResources(this._TextBoxCert, "_TextBoxCert");
            this.errorProvider1.SetError(this._TextBoxCert, resources.GetString("_TextBoxCert.Error"));
            this.errorProvider1.SetIconAlignment(this._TextBoxCert, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxCert.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._TextBoxCert, ((int)(resources.GetObject("_TextBoxCert.IconPadding"))));
            this._TextBoxCert.Name = "_TextBoxCert";
            this._TextBoxCert.TextChanged += new System.EventHandler(this._TextBoxCert_TextChanged);
            // 
            // _ButtonBrowsePfxKey
            // 
            resources.ApplyResources(this._ButtonBrowsePfxKey, "_ButtonBrowsePfxKey");
            this.errorProvider1.SetError(this._ButtonBrowsePfxKey, resources.GetString("_ButtonBrowsePfxKey.Error"));
            this.errorProvider1.SetIconAlignment(this._ButtonBrowsePfxKey, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonBrowsePfxKey.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._ButtonBrowsePfxKey, ((int)(resources.GetObject("_ButtonBrowsePfxKey.IconPadding"))));
            this._ButtonBrowsePfxKey.Name = "_ButtonBrowsePfxKey";
            this._ButtonBrowsePfxKey.UseVisualStyleBackColor = true;
            this._ButtonBrowsePfxKey.Click += new System.EventHandler(this._ButtonBrowsePfxKey_Click);
            // 
            // _TextBoxCertPsw
            // 
            resources.ApplyResources(this._TextBoxCertPsw, "_TextBoxCertPsw");
            this.errorProvider1.SetError(this._TextBoxCertPsw, resources.GetString("_TextBoxCertPsw.Error"));
            this.errorProvider1.SetIconAlignment(this._TextBoxCertPsw, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxCertPsw.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._TextBoxCertPsw, ((int)(resources.GetObject("_TextBoxCertPsw.IconPadding"))));
            this._TextBoxCertPsw.Name = "_TextBoxCertPsw";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.errorProvider1.SetError(this.label4, resources.GetString("label4.Error"));
            this.errorProvider1.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this.label4, ((int)(resources.GetObject("label4.IconPadding"))));
            this.label4.Name = "label4";
            // 
            // openFileDialogCert
            // 
            resources.ApplyResources(this.openFileDialogCert, "openFileDialogCert");
            // 
            // _TextBoxResult
            // 
            resources.ApplyResources(this._TextBoxResult, "_TextBoxResult");
            this.errorProvider1.SetError(this._TextBoxResult, resources.GetString("_TextBoxResult.Error"));
            this.errorProvider1.SetIconAlignment(this._TextBoxResult, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBoxResult.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._TextBoxResult, ((int)(resources.GetObject("_TextBoxResult.IconPadding"))));
            this._TextBoxResult.Name = "_TextBoxResult";
            this._TextBoxResult.ReadOnly = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // _LabelResult
            // 
            resources.ApplyResources(this._LabelResult, "_LabelResult");
            this.errorProvider1.SetError(this._LabelResult, resources.GetString("_LabelResult.Error"));
            this.errorProvider1.SetIconAlignment(this._LabelResult, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelResult.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._LabelResult, ((int)(resources.GetObject("_LabelResult.IconPadding"))));
            this._LabelResult.Name = "_LabelResult";
            // 
            // SetupForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelResult);
            this.Controls.Add(this._TextBoxResult);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._TextBoxCertPsw);
            this.Controls.Add(this._ButtonBrowsePfxKey);
            this.Controls.Add(this._TextBoxCert);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._ButtonSetup);
            this.Controls.Add(this._TextBoxNetworkPath);
            this.Controls.Add(this._ButtonBrowse);
            this.Controls.Add(this._TextBoxSrcFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "SetupForm";
            this.Load += new System.EventHandler(this.SetupForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _TextBoxSrcFile;
        private System.Windows.Forms.Button _ButtonBrowse;
        private System.Windows.Forms.TextBox _TextBoxNetworkPath;
        private System.Windows.Forms.Button _ButtonSetup;
        private System.Windows.Forms.OpenFileDialog openFileDialogApp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _TextBoxCert;
        private System.Windows.Forms.Button _ButtonBrowsePfxKey;
        private System.Windows.Forms.TextBox _TextBoxCertPsw;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.OpenFileDialog openFileDialogCert;
        private System.Windows.Forms.TextBox _TextBoxResult;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label _LabelResult;
    }
}
