namespace Dravodor.AdministratorWizard.UI.UserSessions
{
  partial class UserSessionsContainer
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSessionsContainer));
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this._DeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
      this.toolStrip1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip1
      // 
      resources.ApplyResources(this.toolStrip1, "toolStrip1");
      this.toolStrip1.ImageScalingSize = new System.Drawing.Size(46, 46);
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._DeleteToolStripButton});
      this.toolStrip1.Name = "toolStrip1";
      // 
      // _DeleteToolStripButton
      // 
      resources.ApplyResources(this._DeleteToolStripButton, "_DeleteToolStripButton");
      this._DeleteToolStripButton.Image = global::Dravodor.AdministratorWizard.UI.Properties.Resources.delete2;
      this._DeleteToolStripButton.Name = "_DeleteToolStripButton";
      this._DeleteToolStripButton.Click += new System.EventHandler(this._DeleteToolStripButton_Click);
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this._ObjectContainerControl);
      this.panel1.Name = "panel1";
      // 
      // _ObjectContainerControl
      // 
      resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
      this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
      this._ObjectContainerControl.IsVerticalSplitterMoved = false;
      this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
      this._ObjectContainerControl.Name = "_ObjectContainerControl";
      this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
      this._ObjectContainerControl.SaveSettings = false;
      this._ObjectContainerControl.ShowLinkedDocument = false;
      this._ObjectContainerControl.ViewSite = null;
      // 
      // UserSessionsContainer
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.toolStrip1);
      this.Name = "UserSessionsContainer";
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton _DeleteToolStripButton;
    private System.Windows.Forms.Panel panel1;
    private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
  }
}
