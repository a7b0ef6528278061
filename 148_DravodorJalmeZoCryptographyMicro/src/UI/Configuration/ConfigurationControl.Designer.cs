namespace Dravodor.JalmeZo.Cryptography.Microsoft.UI.Configuration
{
    partial class ConfigurationControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationControl));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._OpenButton = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._SelectButton = new System.Windows.Forms.Button();
            this.components = new System.ComponentModel.Container();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this._OpenButton);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this._SelectButton);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _OpenButton
            // 
            this._OpenButton.AccessibleDescription = null;
            this._OpenButton.AccessibleName = null;
            resources.ApplyResources(this._OpenButton, "_OpenButton");
            this._OpenButton.BackgroundImage = null;
            this._OpenButton.Font = null;
            this._OpenButton.Name = "_OpenButton";
            this._OpenButton.UseVisualStyleBackColor = true;
            this._OpenButton.Click += new System.EventHandler(this._OpenButton_Click);
            // 
            // textBox1
            // 
            this.textBox1.AccessibleDescription = null;
            this.textBox1.AccessibleName = null;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.BackgroundImage = null;
            this.textBox1.Font = null;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.TextChanged += new System.EventHandler(this._textBox1_TextChanged);
            // 
            // _SelectButton
            // 
            this._SelectButton.AccessibleDescription = null;
            this._SelectButton.AccessibleName = null;
            resources.ApplyResources(this._SelectButton, "_SelectButton");
            this._SelectButton.BackgroundImage = null;
            this._SelectButton.Font = null;
            this._SelectButton.Name = "_SelectButton";
            this._SelectButton.UseVisualStyleBackColor = true;
            this._SelectButton.Click += new System.EventHandler(this._SelectButton_Click);
            // 
            // ConfigurationControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.Name = "ConfigurationControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button _SelectButton;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button _OpenButton;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
