namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
  partial class WelcomePage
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
      this._Label = new System.Windows.Forms.Label();
      this._LinkLabel = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      // 
      // _Label
      // 
      resources.ApplyResources(this._Label, "_Label");
      this._Label.Name = "_Label";
      // 
      // _LinkLabel
      // 
      resources.ApplyResources(this._LinkLabel, "_LinkLabel");
      this._LinkLabel.Name = "_LinkLabel";
      this._LinkLabel.TabStop = true;
      this._LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabel_LinkClicked);
      // 
      // WelcomePage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._LinkLabel);
      this.Controls.Add(this._Label);
      this.Name = "WelcomePage";
      this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Exterior;
      this.Controls.SetChildIndex(this._Label, 0);
      this.Controls.SetChildIndex(this._LinkLabel, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label _Label;
    private System.Windows.Forms.LinkLabel _LinkLabel;
  }
}
