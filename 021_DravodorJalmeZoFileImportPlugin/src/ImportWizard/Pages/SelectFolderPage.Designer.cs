namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
  partial class SelectFolderPage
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFolderPage));
      this._TextBoxFolderOnDisk = new System.Windows.Forms.TextBox();
      this._LabelFolderDisk = new System.Windows.Forms.Label();
      this._ButtonSelectFolderDisk = new System.Windows.Forms.Button();
      this._LabelFolderRalteVan = new System.Windows.Forms.Label();
      this._DestFolderControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
      this._LabelHint = new System.Windows.Forms.Label();
      this._PictureBoxHint = new System.Windows.Forms.PictureBox();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._PictureBoxHint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // _TextBoxFolderOnDisk
      // 
      resources.ApplyResources(this._TextBoxFolderOnDisk, "_TextBoxFolderOnDisk");
      this._TextBoxFolderOnDisk.Name = "_TextBoxFolderOnDisk";
      // 
      // _LabelFolderDisk
      // 
      resources.ApplyResources(this._LabelFolderDisk, "_LabelFolderDisk");
      this._LabelFolderDisk.Name = "_LabelFolderDisk";
      // 
      // _ButtonSelectFolderDisk
      // 
      resources.ApplyResources(this._ButtonSelectFolderDisk, "_ButtonSelectFolderDisk");
      this._ButtonSelectFolderDisk.Name = "_ButtonSelectFolderDisk";
      this._ButtonSelectFolderDisk.UseVisualStyleBackColor = true;
      this._ButtonSelectFolderDisk.Click += new System.EventHandler(this._ButtonSelectFolderDisk_Click);
      // 
      // _LabelFolderRalteVan
      // 
      resources.ApplyResources(this._LabelFolderRalteVan, "_LabelFolderRalteVan");
      this._LabelFolderRalteVan.Name = "_LabelFolderRalteVan";
      // 
      // _DestFolderControl
      // 
      this._DestFolderControl.Autocomplete = false;
      this._DestFolderControl.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_DestFolderControl.ButtonImageEdit")));
      this._DestFolderControl.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_DestFolderControl.ButtonImageOpen")));
      this._DestFolderControl.ContentsRestriction = null;
      this._DestFolderControl.DisableAutoselect = false;
      this._DestFolderControl.DisplayAttributeTag = null;
      this._DestFolderControl.FormManager = null;
      resources.ApplyResources(this._DestFolderControl, "_DestFolderControl");
      this._DestFolderControl.Name = "_DestFolderControl";
      this._DestFolderControl.ReadOnly = false;
      this._DestFolderControl.RecursiveDictionaryQuery = false;
      this._DestFolderControl.SelectButtonOnly = false;
      this._DestFolderControl.SelectIfContentMatched = false;
      // 
      // _LabelHint
      // 
      resources.ApplyResources(this._LabelHint, "_LabelHint");
      this._LabelHint.Name = "_LabelHint";
      // 
      // _PictureBoxHint
      // 
      this._PictureBoxHint.Image = global::Dravodor.JalmeZo.FileImport.Plugin.Resource.lightbulb_on;
      resources.ApplyResources(this._PictureBoxHint, "_PictureBoxHint");
      this._PictureBoxHint.Name = "_PictureBoxHint";
      this._PictureBoxHint.TabStop = false;
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // SelectFolderPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._PictureBoxHint);
      this.Controls.Add(this._LabelHint);
      this.Controls.Add(this._DestFolderControl);
      this.Controls.Add(this._LabelFolderRalteVan);
      this.Controls.Add(this._ButtonSelectFolderDisk);
      this.Controls.Add(this._LabelFolderDisk);
      this.Controls.Add(this._TextBoxFolderOnDisk);
      this.Name = "SelectFolderPage";
      this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectFolderPage_ValidatePage);
      this.Load += new System.EventHandler(this.SelectFolderPage_Load);
      this.Controls.SetChildIndex(this._TextBoxFolderOnDisk, 0);
      this.Controls.SetChildIndex(this._LabelFolderDisk, 0);
      this.Controls.SetChildIndex(this._ButtonSelectFolderDisk, 0);
      this.Controls.SetChildIndex(this._LabelFolderRalteVan, 0);
      this.Controls.SetChildIndex(this._DestFolderControl, 0);
      this.Controls.SetChildIndex(this._LabelHint, 0);
      this.Controls.SetChildIndex(this._PictureBoxHint, 0);
      ((System.ComponentModel.ISupportInitialize)(this._PictureBoxHint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.TextBox _TextBoxFolderOnDisk;
    private System.Windows.Forms.Label _LabelFolderDisk;
    private System.Windows.Forms.Button _ButtonSelectFolderDisk;
    private System.Windows.Forms.Label _LabelFolderRalteVan;
    private ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _DestFolderControl;
    private System.Windows.Forms.Label _LabelHint;
    private System.Windows.Forms.PictureBox _PictureBoxHint;
    private System.Windows.Forms.ErrorProvider errorProvider;
  }
}
