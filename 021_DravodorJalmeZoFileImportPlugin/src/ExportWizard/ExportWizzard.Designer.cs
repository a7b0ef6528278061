namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard
{
  partial class ExportWizzard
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWizzard));
      this.WizardTop.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // WizardTop
      // 
      this.WizardTop.AccessibleDescription = null;
      this.WizardTop.AccessibleName = null;
      resources.ApplyResources(this.WizardTop, "WizardTop");
      this.WizardTop.BackgroundImage = null;
      this.WizardTop.Font = null;
      // 
      // LogoPictureBox
      // 
      this.LogoPictureBox.AccessibleDescription = null;
      this.LogoPictureBox.AccessibleName = null;
      resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
      this.LogoPictureBox.BackgroundImage = null;
      this.LogoPictureBox.Font = null;
      this.LogoPictureBox.ImageLocation = null;
      // 
      // BottomPanel
      // 
      this.BottomPanel.AccessibleDescription = null;
      this.BottomPanel.AccessibleName = null;
      resources.ApplyResources(this.BottomPanel, "BottomPanel");
      this.BottomPanel.BackgroundImage = null;
      this.BottomPanel.Font = null;
      // 
      // ExportWizzard
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.Font = null;
      this.Name = "ExportWizzard";
      this.SideBarLogo = null;
      this.Load += new System.EventHandler(this.Master_Load);
      this.WizardTop.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
      this.LoadComponentSettings();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
