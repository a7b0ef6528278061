namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
    partial class ЭлементУправленияАутентификацией
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Выполняет очистку используемых ресурсов.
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
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ЭлементУправленияАутентификацией));
            this.label1 = new System.Windows.Forms.Label();
            this.ФлажокИспользованияIntegratedSecurity = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // LoginLabel
            // 
            this.LoginLabel.AccessibleDescription = null;
            this.LoginLabel.AccessibleName = null;
            resources.ApplyResources(this.LoginLabel, "LoginLabel");
            this.ErrorProvider.SetError(this.LoginLabel, resources.GetString("LoginLabel.Error"));
            this.LoginLabel.Font = null;
            this.ErrorProvider.SetIconAlignment(this.LoginLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("LoginLabel.IconAlignment"))));
            this.ErrorProvider.SetIconPadding(this.LoginLabel, ((int)(resources.GetObject("LoginLabel.IconPadding"))));
            this.ToolTip.SetToolTip(this.LoginLabel, resources.GetString("LoginLabel.ToolTip"));
            // 
            // LoginTextBox
            // 
            this.LoginTextBox.AccessibleDescription = null;
            this.LoginTextBox.AccessibleName = null;
            resources.ApplyResources(this.LoginTextBox, "LoginTextBox");
            this.LoginTextBox.BackgroundImage = null;
            this.ErrorProvider.SetError(this.LoginTextBox, resources.GetString("LoginTextBox.Error"));
            this.LoginTextBox.Font = null;
            this.ErrorProvider.SetIconAlignment(this.LoginTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("LoginTextBox.IconAlignment"))));
            this.ErrorProvider.SetIconPadding(this.LoginTextBox, ((int)(resources.GetObject("LoginTextBox.IconPadding"))));
            this.ToolTip.SetToolTip(this.LoginTextBox, resources.GetString("LoginTextBox.ToolTip"));
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.AccessibleDescription = null;
            this.PasswordTextBox.AccessibleName = null;
            resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
            this.PasswordTextBox.BackgroundImage = null;
            this.ErrorProvider.SetError(this.PasswordTextBox, resources.GetString("PasswordTextBox.Error"));
            this.PasswordTextBox.Font = null;
            this.ErrorProvider.SetIconAlignment(this.PasswordTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("PasswordTextBox.IconAlignment"))));
            this.ErrorProvider.SetIconPadding(this.PasswordTextBox, ((int)(resources.GetObject("PasswordTextBox.IconPadding"))));
            this.ToolTip.SetToolTip(this.PasswordTextBox, resources.GetString("PasswordTextBox.ToolTip"));
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AccessibleDescription = null;
            this.PasswordLabel.AccessibleName = null;
            resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
            this.ErrorProvider.SetError(this.PasswordLabel, resources.GetString("PasswordLabel.Error"));
            this.PasswordLabel.Font = null;
            this.ErrorProvider.SetIconAlignment(this.PasswordLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("PasswordLabel.IconAlignment"))));
            this.ErrorProvider.SetIconPadding(this.PasswordLabel, ((int)(resources.GetObject("PasswordLabel.IconPadding"))));
            this.ToolTip.SetToolTip(this.PasswordLabel, resources.GetString("PasswordLabel.ToolTip"));
            // 
            // ErrorProvider
            // 
            resources.ApplyResources(this.ErrorProvider, "ErrorProvider");
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ErrorProvider.SetError(this.label1, resources.GetString("label1.Error"));
            this.label1.Font = null;
            this.ErrorProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.ErrorProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            this.ToolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // ФлажокИспользованияIntegratedSecurity
            // 
            this.ФлажокИспользованияIntegratedSecurity.AccessibleDescription = null;
            this.ФлажокИспользованияIntegratedSecurity.AccessibleName = null;
            resources.ApplyResources(this.ФлажокИспользованияIntegratedSecurity, "ФлажокИспользованияIntegratedSecurity");
            this.ФлажокИспользованияIntegratedSecurity.AutoEllipsis = true;
            this.ФлажокИспользованияIntegratedSecurity.BackgroundImage = null;
            this.ErrorProvider.SetError(this.ФлажокИспользованияIntegratedSecurity, resources.GetString("ФлажокИспользованияIntegratedSecurity.Error"));
            this.ФлажокИспользованияIntegratedSecurity.Font = null;
            this.ErrorProvider.SetIconAlignment(this.ФлажокИспользованияIntegratedSecurity, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ФлажокИспользованияIntegratedSecurity.IconAlignment"))));
            this.ErrorProvider.SetIconPadding(this.ФлажокИспользованияIntegratedSecurity, ((int)(resources.GetObject("ФлажокИспользованияIntegratedSecurity.IconPadding"))));
            this.ФлажокИспользованияIntegratedSecurity.Name = "ФлажокИспользованияIntegratedSecurity";
            this.ToolTip.SetToolTip(this.ФлажокИспользованияIntegratedSecurity, resources.GetString("ФлажокИспользованияIntegratedSecurity.ToolTip"));
            this.ФлажокИспользованияIntegratedSecurity.UseVisualStyleBackColor = true;
            this.ФлажокИспользованияIntegratedSecurity.CheckedChanged += new System.EventHandler(this._ФлажокИспользованияIntegratedSecurity_CheckedChanged);
            // 
            // ЭлементУправленияАутентификацией
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ФлажокИспользованияIntegratedSecurity);
            this.ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this.Font = null;
            this.ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "ЭлементУправленияАутентификацией";
            this.ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.ЭлементУправленияАутентификацией_Load);
            this.Controls.SetChildIndex(this.LoginLabel, 0);
            this.Controls.SetChildIndex(this.PasswordLabel, 0);
            this.Controls.SetChildIndex(this.LoginTextBox, 0);
            this.Controls.SetChildIndex(this.PasswordTextBox, 0);
            this.Controls.SetChildIndex(this.ФлажокИспользованияIntegratedSecurity, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Управляющая метка.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Флажок использования IntegratedSecurity.
        /// </summary>
        internal System.Windows.Forms.CheckBox ФлажокИспользованияIntegratedSecurity;
    }
}
