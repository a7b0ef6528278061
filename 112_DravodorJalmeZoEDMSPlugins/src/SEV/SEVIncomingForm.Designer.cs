using Dravodor.JalmeZo.ObjectModel;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
	partial class SEVIncomingForm
	{
	    private System.ComponentModel.IContainer components;
	    private System.Windows.Forms.Label _LabelDescr;
	    private System.Windows.Forms.Label _LabelMain;
	    private System.Windows.Forms.PictureBox _PictureBox;
	    private System.Windows.Forms.Label _LabelThisDocumentIsNOTFromSEV;
	    private System.Windows.Forms.Label _LabelMsgID;
	    private System.Windows.Forms.Label _LabelDocumentID;
	    private System.Windows.Forms.TextBox _TextBoxMsgID;
	    private System.Windows.Forms.TextBox _TextBoxDocumentID;

	    private void InitializeComponent() {
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.EDMS.Plugins.SEV.SEVIncomingForm));
	        this._LabelDescr = new System.Windows.Forms.Label();
	        this._LabelMain = new System.Windows.Forms.Label();
	        this._PictureBox = new System.Windows.Forms.PictureBox();
	        this._LabelThisDocumentIsNOTFromSEV = new System.Windows.Forms.Label();
	        this._LabelMsgID = new System.Windows.Forms.Label();
	        this._LabelDocumentID = new System.Windows.Forms.Label();
	        this._TextBoxMsgID = new System.Windows.Forms.TextBox();
	        this._TextBoxDocumentID = new System.Windows.Forms.TextBox();
	        ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
	        this.SuspendLayout();
	        // 
	        // _LabelDescr
	        // 
	        resources.ApplyResources(this._LabelDescr, "_LabelDescr");
	        this._LabelDescr.Name = "_LabelDescr";
	        // 
	        // _LabelMain
	        // 
	        resources.ApplyResources(this._LabelMain, "_LabelMain");
	        this._LabelMain.Name = "_LabelMain";
	        // 
	        // _PictureBox
	        // 
	        resources.ApplyResources(this._PictureBox, "_PictureBox");
	        this._PictureBox.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Resource.ImageSEV;
	        this._PictureBox.Name = "_PictureBox";
	        this._PictureBox.TabStop = false;
	        // 
	        // _LabelThisDocumentIsNOTFromSEV
	        // 
	        resources.ApplyResources(this._LabelThisDocumentIsNOTFromSEV, "_LabelThisDocumentIsNOTFromSEV");
	        this._LabelThisDocumentIsNOTFromSEV.Name = "_LabelThisDocumentIsNOTFromSEV";
	        // 
	        // _LabelMsgID
	        // 
	        resources.ApplyResources(this._LabelMsgID, "_LabelMsgID");
	        this._LabelMsgID.Name = "_LabelMsgID";
	        // 
	        // _LabelDocumentID
	        // 
	        resources.ApplyResources(this._LabelDocumentID, "_LabelDocumentID");
	        this._LabelDocumentID.Name = "_LabelDocumentID";
	        // 
	        // _TextBoxMsgID
	        // 
	        resources.ApplyResources(this._TextBoxMsgID, "_TextBoxMsgID");
	        this._TextBoxMsgID.Name = "_TextBoxMsgID";
	        this._TextBoxMsgID.ReadOnly = true;
	        // 
	        // _TextBoxDocumentID
	        // 
	        resources.ApplyResources(this._TextBoxDocumentID, "_TextBoxDocumentID");
	        this._TextBoxDocumentID.Name = "_TextBoxDocumentID";
	        this._TextBoxDocumentID.ReadOnly = true;
	        // 
	        // SEVIncomingForm
	        // 
	        resources.ApplyResources(this, "$this");
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.Controls.Add(this._TextBoxDocumentID);
	        this.Controls.Add(this._TextBoxMsgID);
	        this.Controls.Add(this._LabelDocumentID);
	        this.Controls.Add(this._LabelMsgID);
	        this.Controls.Add(this._LabelThisDocumentIsNOTFromSEV);
	        this.Controls.Add(this._LabelDescr);
	        this.Controls.Add(this._LabelMain);
	        this.Controls.Add(this._PictureBox);
	        this.Name = "SEVIncomingForm";
	        ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
	        this.ResumeLayout(false);
	        this.PerformLayout();
	    }
	}
}
