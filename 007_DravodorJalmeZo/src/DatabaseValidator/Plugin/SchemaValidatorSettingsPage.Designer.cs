namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
  partial class SchemaValidatorSettingsPage
  {
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.RadioButton _FromObjectRadioButton;
    private System.Windows.Forms.RadioButton _FromFileRadioButton;
    private System.Windows.Forms.RadioButton _ValidateSchemaFileRadioButton;
    private System.Windows.Forms.Button _SelectSchemaObject;
    private System.Windows.Forms.TextBox _ObjectTextBox;
    private System.Windows.Forms.Button _OpenFileButton;
    private System.Windows.Forms.TextBox _FileTextBox;
    private System.Windows.Forms.RadioButton _ValidateServerSchemaRadioButton;
    private System.Windows.Forms.GroupBox _GroupBox;
    private System.Windows.Forms.GroupBox _GroupBox2;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this._FileTextBox = new System.Windows.Forms.TextBox();
      this._OpenFileButton = new System.Windows.Forms.Button();
      this._ObjectTextBox = new System.Windows.Forms.TextBox();
      this._SelectSchemaObject = new System.Windows.Forms.Button();
      this._ValidateSchemaFileRadioButton = new System.Windows.Forms.RadioButton();
      this._FromFileRadioButton = new System.Windows.Forms.RadioButton();
      this._FromObjectRadioButton = new System.Windows.Forms.RadioButton();
      this._ValidateServerSchemaRadioButton = new System.Windows.Forms.RadioButton();
      this._GroupBox = new System.Windows.Forms.GroupBox();
      this._GroupBox2 = new System.Windows.Forms.GroupBox();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this._GroupBox.SuspendLayout();
      this._GroupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Checked = true;
      this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBox1.Enabled = false;
      this.checkBox1.Location = new System.Drawing.Point(25, 42);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(198, 17);
      this.checkBox1.TabIndex = 4;
      this.checkBox1.Text = "Сверять только файлы категорий";
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // _FileTextBox
      // 
      this._FileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this._FileTextBox.Location = new System.Drawing.Point(25, 40);
      this._FileTextBox.Name = "_FileTextBox";
      this._FileTextBox.Size = new System.Drawing.Size(402, 20);
      this._FileTextBox.TabIndex = 2;
      this._FileTextBox.TextChanged += new System.EventHandler(this._FileTextBox_TextChanged);
      // 
      // _OpenFileButton
      // 
      this._OpenFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._OpenFileButton.Location = new System.Drawing.Point(433, 38);
      this._OpenFileButton.Name = "_OpenFileButton";
      this._OpenFileButton.Size = new System.Drawing.Size(27, 23);
      this._OpenFileButton.TabIndex = 3;
      this._OpenFileButton.Text = "...";
      this._OpenFileButton.UseVisualStyleBackColor = true;
      this._OpenFileButton.Click += new System.EventHandler(this._OpenFileButton_Click);
      // 
      // _ObjectTextBox
      // 
      this._ObjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this._ObjectTextBox.Location = new System.Drawing.Point(25, 89);
      this._ObjectTextBox.Name = "_ObjectTextBox";
      this._ObjectTextBox.ReadOnly = true;
      this._ObjectTextBox.Size = new System.Drawing.Size(402, 20);
      this._ObjectTextBox.TabIndex = 2;
      // 
      // _SelectSchemaObject
      // 
      this._SelectSchemaObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._SelectSchemaObject.Location = new System.Drawing.Point(433, 87);
      this._SelectSchemaObject.Name = "_SelectSchemaObject";
      this._SelectSchemaObject.Size = new System.Drawing.Size(27, 23);
      this._SelectSchemaObject.TabIndex = 3;
      this._SelectSchemaObject.Text = "...";
      this._SelectSchemaObject.UseVisualStyleBackColor = true;
      this._SelectSchemaObject.Click += new System.EventHandler(this._SelectSchemaObject_Click);
      // 
      // _ValidateSchemaFileRadioButton
      // 
      this._ValidateSchemaFileRadioButton.AutoSize = true;
      this._ValidateSchemaFileRadioButton.Checked = true;
      this._ValidateSchemaFileRadioButton.Location = new System.Drawing.Point(6, 19);
      this._ValidateSchemaFileRadioButton.Name = "_ValidateSchemaFileRadioButton";
      this._ValidateSchemaFileRadioButton.Size = new System.Drawing.Size(151, 17);
      this._ValidateSchemaFileRadioButton.TabIndex = 0;
      this._ValidateSchemaFileRadioButton.TabStop = true;
      this._ValidateSchemaFileRadioButton.Text = "Валидация файла схемы";
      this._ValidateSchemaFileRadioButton.UseVisualStyleBackColor = true;
      this._ValidateSchemaFileRadioButton.CheckedChanged += new System.EventHandler(this._ValidateSchemaFileRadioButton_CheckedChanged);
      // 
      // _FromFileRadioButton
      // 
      this._FromFileRadioButton.AutoSize = true;
      this._FromFileRadioButton.Checked = true;
      this._FromFileRadioButton.Location = new System.Drawing.Point(6, 19);
      this._FromFileRadioButton.Name = "_FromFileRadioButton";
      this._FromFileRadioButton.Size = new System.Drawing.Size(149, 17);
      this._FromFileRadioButton.TabIndex = 1;
      this._FromFileRadioButton.TabStop = true;
      this._FromFileRadioButton.Text = "На основе файла схемы";
      this._FromFileRadioButton.UseVisualStyleBackColor = true;
      this._FromFileRadioButton.CheckedChanged += new System.EventHandler(this._FromFileRadioButton_CheckedChanged);
      // 
      // _FromObjectRadioButton
      // 
      this._FromObjectRadioButton.AutoSize = true;
      this._FromObjectRadioButton.Location = new System.Drawing.Point(6, 66);
      this._FromObjectRadioButton.Name = "_FromObjectRadioButton";
      this._FromObjectRadioButton.Size = new System.Drawing.Size(159, 17);
      this._FromObjectRadioButton.TabIndex = 4;
      this._FromObjectRadioButton.Text = "На основе объекта схемы";
      this._FromObjectRadioButton.UseVisualStyleBackColor = true;
      this._FromObjectRadioButton.CheckedChanged += new System.EventHandler(this._FromObjectRadioButton_CheckedChanged);
      // 
      // _ValidateServerSchemaRadioButton
      // 
      this._ValidateServerSchemaRadioButton.AutoSize = true;
      this._ValidateServerSchemaRadioButton.Location = new System.Drawing.Point(6, 64);
      this._ValidateServerSchemaRadioButton.Name = "_ValidateServerSchemaRadioButton";
      this._ValidateServerSchemaRadioButton.Size = new System.Drawing.Size(161, 17);
      this._ValidateServerSchemaRadioButton.TabIndex = 0;
      this._ValidateServerSchemaRadioButton.Text = "Валидация схемы сервера";
      this._ValidateServerSchemaRadioButton.UseVisualStyleBackColor = true;
      this._ValidateServerSchemaRadioButton.CheckedChanged += new System.EventHandler(this._ValidateServerSchemaRadioButton_CheckedChanged);
      // 
      // _GroupBox
      // 
      this._GroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this._GroupBox.Controls.Add(this._ValidateSchemaFileRadioButton);
      this._GroupBox.Controls.Add(this._ValidateServerSchemaRadioButton);
      this._GroupBox.Controls.Add(this.checkBox1);
      this._GroupBox.Location = new System.Drawing.Point(3, 3);
      this._GroupBox.Name = "_GroupBox";
      this._GroupBox.Size = new System.Drawing.Size(466, 94);
      this._GroupBox.TabIndex = 5;
      this._GroupBox.TabStop = false;
      // 
      // _GroupBox2
      // 
      this._GroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this._GroupBox2.Controls.Add(this._FromFileRadioButton);
      this._GroupBox2.Controls.Add(this._FromObjectRadioButton);
      this._GroupBox2.Controls.Add(this._SelectSchemaObject);
      this._GroupBox2.Controls.Add(this._OpenFileButton);
      this._GroupBox2.Controls.Add(this._ObjectTextBox);
      this._GroupBox2.Controls.Add(this._FileTextBox);
      this._GroupBox2.Location = new System.Drawing.Point(3, 103);
      this._GroupBox2.Name = "_GroupBox2";
      this._GroupBox2.Size = new System.Drawing.Size(466, 115);
      this._GroupBox2.TabIndex = 6;
      this._GroupBox2.TabStop = false;
      // 
      // SchemaValidatorSettingsPage
      // 
      this.Controls.Add(this._GroupBox2);
      this.Controls.Add(this._GroupBox);
      this.Name = "SchemaValidatorSettingsPage";
      this.PageDescription = "";
      this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SchemaValidatorSettingsPage_ShowPage);
      this.Controls.SetChildIndex(this._GroupBox, 0);
      this.Controls.SetChildIndex(this._GroupBox2, 0);
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this._GroupBox.ResumeLayout(false);
      this._GroupBox.PerformLayout();
      this._GroupBox2.ResumeLayout(false);
      this._GroupBox2.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
