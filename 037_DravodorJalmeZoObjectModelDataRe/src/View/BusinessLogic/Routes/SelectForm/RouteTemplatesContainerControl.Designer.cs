
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm
{
  partial class RouteTemplatesContainerControl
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
        if (_ActionManager != null)
          _ActionManager.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouteTemplatesContainerControl));
      this._RadioButton_DepatrmentRoutes = new System.Windows.Forms.RadioButton();
      this._RadioButton_SharedRoutes = new System.Windows.Forms.RadioButton();
      this._PanelRadioButtons = new System.Windows.Forms.Panel();
      this._RadioButton_PrivatRoutes = new System.Windows.Forms.RadioButton();
      this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
      this._PanelRadioButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // _RadioButton_DepatrmentRoutes
      // 
      resources.ApplyResources(this._RadioButton_DepatrmentRoutes, "_RadioButton_DepatrmentRoutes");
      this._RadioButton_DepatrmentRoutes.Name = "_RadioButton_DepatrmentRoutes";
      this._RadioButton_DepatrmentRoutes.TabStop = true;
      this._RadioButton_DepatrmentRoutes.UseVisualStyleBackColor = true;
      this._RadioButton_DepatrmentRoutes.CheckedChanged += new System.EventHandler(this._RadioButton_DepatrmentRoutes_CheckedChanged);
      // 
      // _RadioButton_SharedRoutes
      // 
      resources.ApplyResources(this._RadioButton_SharedRoutes, "_RadioButton_SharedRoutes");
      this._RadioButton_SharedRoutes.Name = "_RadioButton_SharedRoutes";
      this._RadioButton_SharedRoutes.UseVisualStyleBackColor = true;
      this._RadioButton_SharedRoutes.CheckedChanged += new System.EventHandler(this._RadioButton_SharedRoutes_CheckedChanged);
      // 
      // _PanelRadioButtons
      // 
      resources.ApplyResources(this._PanelRadioButtons, "_PanelRadioButtons");
      this._PanelRadioButtons.Name = "_PanelRadioButtons";
      // 
      // _RadioButton_PrivatRoutes
      // 
      resources.ApplyResources(this._RadioButton_PrivatRoutes, "_RadioButton_PrivatRoutes");
      this._RadioButton_PrivatRoutes.Name = "_RadioButton_PrivatRoutes";
      this._RadioButton_PrivatRoutes.Checked = true;
      this._RadioButton_PrivatRoutes.TabStop = true;
      this._RadioButton_PrivatRoutes.UseVisualStyleBackColor = true;
      this._RadioButton_PrivatRoutes.CheckedChanged += new System.EventHandler(this._RadioButton_PrivatRoutes_CheckedChanged);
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
      // RouteTemplatesContainerControl
      // 
      this.Controls.Add(this._PanelRadioButtons);
      this.Controls.Add(this._ObjectContainerControl);
      this.Name = "RouteTemplatesContainerControl";
      resources.ApplyResources(this, "$this");
      this._PanelRadioButtons.ResumeLayout(false);
      this._PanelRadioButtons.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
    private System.Windows.Forms.RadioButton _RadioButton_DepatrmentRoutes;
    private System.Windows.Forms.RadioButton _RadioButton_SharedRoutes;
    private System.Windows.Forms.RadioButton _RadioButton_PrivatRoutes;
    private System.Windows.Forms.Panel _PanelRadioButtons;
  }
}
