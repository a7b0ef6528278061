namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks
{
  partial class RecurrentTaskForm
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentTaskForm));
      this._GroupBox_Name = new System.Windows.Forms.GroupBox();
      this._ComboBox_ExternalModuleName = new System.Windows.Forms.ComboBox();
      this._Label_ExternalModuleName = new System.Windows.Forms.Label();
      this._TextBox_Name = new System.Windows.Forms.TextBox();
      this._Label_Name = new System.Windows.Forms.Label();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this._RecurrentSettings = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls.RecurrentSettings();
      this._GroupBox_Name.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // _GroupBox_Name
      // 
      resources.ApplyResources(this._GroupBox_Name, "_GroupBox_Name");
      this._GroupBox_Name.Controls.Add(this._ComboBox_ExternalModuleName);
      this._GroupBox_Name.Controls.Add(this._Label_ExternalModuleName);
      this._GroupBox_Name.Controls.Add(this._TextBox_Name);
      this._GroupBox_Name.Controls.Add(this._Label_Name);
      this.errorProvider.SetError(this._GroupBox_Name, resources.GetString("_GroupBox_Name.Error"));
      this.errorProvider.SetIconAlignment(this._GroupBox_Name, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBox_Name.IconAlignment"))));
      this.errorProvider.SetIconPadding(this._GroupBox_Name, ((int)(resources.GetObject("_GroupBox_Name.IconPadding"))));
      this._GroupBox_Name.Name = "_GroupBox_Name";
      this._GroupBox_Name.TabStop = false;
      // 
      // _ComboBox_ExternalModuleName
      // 
      resources.ApplyResources(this._ComboBox_ExternalModuleName, "_ComboBox_ExternalModuleName");
      this.errorProvider.SetError(this._ComboBox_ExternalModuleName, resources.GetString("_ComboBox_ExternalModuleName.Error"));
      this._ComboBox_ExternalModuleName.FormattingEnabled = true;
      this.errorProvider.SetIconAlignment(this._ComboBox_ExternalModuleName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ComboBox_ExternalModuleName.IconAlignment"))));
      this.errorProvider.SetIconPadding(this._ComboBox_ExternalModuleName, ((int)(resources.GetObject("_ComboBox_ExternalModuleName.IconPadding"))));
      this._ComboBox_ExternalModuleName.Name = "_ComboBox_ExternalModuleName";
      this._ComboBox_ExternalModuleName.Sorted = true;
      // 
      // _Label_ExternalModuleName
      // 
      resources.ApplyResources(this._Label_ExternalModuleName, "_Label_ExternalModuleName");
      this.errorProvider.SetError(this._Label_ExternalModuleName, resources.GetString("_Label_ExternalModuleName.Error"));
      this.errorProvider.SetIconAlignment(this._Label_ExternalModuleName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_ExternalModuleName.IconAlignment"))));
      this.errorProvider.SetIconPadding(this._Label_ExternalModuleName, ((int)(resources.GetObject("_Label_ExternalModuleName.IconPadding"))));
      this._Label_ExternalModuleName.Name = "_Label_ExternalModuleName";
      // 
      // _TextBox_Name
      // 
      resources.ApplyResources(this._TextBox_Name, "_TextBox_Name");
      this.errorProvider.SetError(this._TextBox_Name, resources.GetString("_TextBox_Name.Error"));
      this.errorProvider.SetIconAlignment(this._TextBox_Name, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Name.IconAlignment"))));
      this.errorProvider.SetIconPadding(this._TextBox_Name, ((int)(resources.GetObject("_TextBox_Name.IconPadding"))));
      this._TextBox_Name.Name = "_TextBox_Name";
      // 
      // _Label_Name
      // 
      resources.ApplyResources(this._Label_Name, "_Label_Name");
      this.errorProvider.SetError(this._Label_Name, resources.GetString("_Label_Name.Error"));
      this.errorProvider.SetIconAlignment(this._Label_Name, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_Name.IconAlignment"))));
      this.errorProvider.SetIconPadding(this._Label_Name, ((int)(resources.GetObject("_Label_Name.IconPadding"))));
      this._Label_Name.Name = "_Label_Name";
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      resources.ApplyResources(this.errorProvider, "errorProvider");
      // 
      // _RecurrentSettings
      // 
      resources.ApplyResources(this._RecurrentSettings, "_RecurrentSettings");
      this.errorProvider.SetError(this._RecurrentSettings, resources.GetString("_RecurrentSettings.Error"));
      this._RecurrentSettings.FormManager = null;
      this.errorProvider.SetIconAlignment(this._RecurrentSettings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_RecurrentSettings.IconAlignment"))));
      this.errorProvider.SetIconPadding(this._RecurrentSettings, ((int)(resources.GetObject("_RecurrentSettings.IconPadding"))));
      this._RecurrentSettings.Name = "_RecurrentSettings";
      this._RecurrentSettings.ReadOnly = false;
      this._RecurrentSettings.ShowAdditionalSettings = false;
      this._RecurrentSettings.HeightControlChanged += new System.EventHandler(this._RcurrentSettings_HeightControlChanged);
      // 
      // RecurrentTaskForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this._RecurrentSettings);
      this.Controls.Add(this._GroupBox_Name);
      this.errorProvider.SetError(this, resources.GetString("$this.Error"));
      this.errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
      this.errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
      this.Name = "RecurrentTaskForm";
      this._GroupBox_Name.ResumeLayout(false);
      this._GroupBox_Name.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.GroupBox _GroupBox_Name;
    private System.Windows.Forms.TextBox _TextBox_Name;
    private System.Windows.Forms.Label _Label_Name;
    private System.Windows.Forms.ComboBox _ComboBox_ExternalModuleName;
    private System.Windows.Forms.Label _Label_ExternalModuleName;
    private System.Windows.Forms.ErrorProvider errorProvider;
    private RecurrentControls.RecurrentSettings _RecurrentSettings;
  }
}
