namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    partial class ManagerUpdatingNumerators
    {
	  private System.ComponentModel.IContainer components = null;

	  protected override void Dispose(bool disposing)
	  {
		if (disposing && (components != null))
		{
		    components.Dispose();
		}
		base.Dispose(disposing);
	  }

	  #region Component Designer generated code

	  private void InitializeComponent()
	  {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagerUpdatingNumerators));
		this._AutomaticUpdate = new System.Windows.Forms.CheckBox();
		this._DateStartUpdateNumerators = new System.Windows.Forms.DateTimePicker();
		this._GroupBox = new System.Windows.Forms.GroupBox();
		this._LabelStartUpdateNumerators = new System.Windows.Forms.Label();
		this._GroupBoxMain = new System.Windows.Forms.GroupBox();
		this._LinkLabelURL = new System.Windows.Forms.LinkLabel();
		this._LabelDescr = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this._PictureBox = new System.Windows.Forms.PictureBox();
		this._GroupBox.SuspendLayout();
		this._GroupBoxMain.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
		this.SuspendLayout();
		// 
		// _AutomaticUpdate
		// 
		resources.ApplyResources(this._AutomaticUpdate, "_AutomaticUpdate");
		this._AutomaticUpdate.Name = "_AutomaticUpdate";
		this._AutomaticUpdate.UseVisualStyleBackColor = false;
		// 
		// _DateStartUpdateNumerators
		// 
		this._DateStartUpdateNumerators.Checked = false;
		resources.ApplyResources(this._DateStartUpdateNumerators, "_DateStartUpdateNumerators");
		this._DateStartUpdateNumerators.Name = "_DateStartUpdateNumerators";
		this._DateStartUpdateNumerators.Value = new System.DateTime(2008, 7, 9, 0, 0, 0, 0);
		// 
		// _GroupBox
		// 
		resources.ApplyResources(this._GroupBox, "_GroupBox");
		this._GroupBox.Controls.Add(this._AutomaticUpdate);
		this._GroupBox.Controls.Add(this._DateStartUpdateNumerators);
		this._GroupBox.Controls.Add(this._LabelStartUpdateNumerators);
		this._GroupBox.Name = "_GroupBox";
		this._GroupBox.TabStop = false;
		// 
		// _LabelStartUpdateNumerators
		// 
		resources.ApplyResources(this._LabelStartUpdateNumerators, "_LabelStartUpdateNumerators");
		this._LabelStartUpdateNumerators.Name = "_LabelStartUpdateNumerators";
		// 
		// _GroupBoxMain
		// 
		resources.ApplyResources(this._GroupBoxMain, "_GroupBoxMain");
		this._GroupBoxMain.Controls.Add(this._LinkLabelURL);
		this._GroupBoxMain.Controls.Add(this._LabelDescr);
		this._GroupBoxMain.Controls.Add(this.label1);
		this._GroupBoxMain.Controls.Add(this._PictureBox);
		this._GroupBoxMain.Name = "_GroupBoxMain";
		this._GroupBoxMain.TabStop = false;
		// 
		// _LinkLabelURL
		// 
		resources.ApplyResources(this._LinkLabelURL, "_LinkLabelURL");
		this._LinkLabelURL.Name = "_LinkLabelURL";
		this._LinkLabelURL.TabStop = true;
		// 
		// _LabelDescr
		// 
		resources.ApplyResources(this._LabelDescr, "_LabelDescr");
		this._LabelDescr.Name = "_LabelDescr";
		// 
		// label1
		// 
		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";
		// 
		// _PictureBox
		// 
		this._PictureBox.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.document_gear;
		resources.ApplyResources(this._PictureBox, "_PictureBox");
		this._PictureBox.Name = "_PictureBox";
		this._PictureBox.TabStop = false;
		// 
		// ManagerUpdatingNumerators
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this._GroupBoxMain);
		this.Controls.Add(this._GroupBox);
		this.Name = "ManagerUpdatingNumerators";
		this._GroupBox.ResumeLayout(false);
		this._GroupBox.PerformLayout();
		this._GroupBoxMain.ResumeLayout(false);
		this._GroupBoxMain.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
		this.ResumeLayout(false);
	  }

	  #endregion

	  private System.Windows.Forms.GroupBox _GroupBox;
	  private System.Windows.Forms.CheckBox _AutomaticUpdate;
	  private System.Windows.Forms.Label _LabelStartUpdateNumerators;
	  private System.Windows.Forms.DateTimePicker _DateStartUpdateNumerators;
	  private System.Windows.Forms.GroupBox _GroupBoxMain;
	  private System.Windows.Forms.PictureBox _PictureBox;
	  private System.Windows.Forms.Label _LabelDescr;
	  private System.Windows.Forms.Label label1;
	  private System.Windows.Forms.LinkLabel _LinkLabelURL;
    }
}
