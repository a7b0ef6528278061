namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
	partial class SuspiciousFileForm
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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuspiciousFileForm));
			this._ButtonCancel = new System.Windows.Forms.Button();
			this._ButtonOK = new System.Windows.Forms.Button();
			this._CheckBoxUnderstandRisk = new System.Windows.Forms.CheckBox();
			this._LabelMain = new System.Windows.Forms.Label();
			this._LabelDescr = new System.Windows.Forms.Label();
			this._LabelFileName = new System.Windows.Forms.Label();
			this._PictureBoxLogo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// _ButtonCancel
			// 
			resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
			this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._ButtonCancel.Name = "_ButtonCancel";
			this._ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// _ButtonOK
			// 
			resources.ApplyResources(this._ButtonOK, "_ButtonOK");
			this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ButtonOK.Name = "_ButtonOK";
			this._ButtonOK.UseVisualStyleBackColor = true;
			// 
			// _CheckBoxUnderstandRisk
			// 
			resources.ApplyResources(this._CheckBoxUnderstandRisk, "_CheckBoxUnderstandRisk");
			this._CheckBoxUnderstandRisk.Name = "_CheckBoxUnderstandRisk";
			this._CheckBoxUnderstandRisk.UseVisualStyleBackColor = true;
			this._CheckBoxUnderstandRisk.CheckedChanged += new System.EventHandler(this._CheckBoxUnderstandRisk_CheckedChanged);
			// 
			// _LabelMain
			// 
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._LabelMain.Name = "_LabelMain";
			// 
			// _LabelDescr
			// 
			resources.ApplyResources(this._LabelDescr, "_LabelDescr");
			this._LabelDescr.Name = "_LabelDescr";
			// 
			// _LabelFileName
			// 
			resources.ApplyResources(this._LabelFileName, "_LabelFileName");
			this._LabelFileName.Name = "_LabelFileName";
			// 
			// _PictureBoxLogo
			// 
			resources.ApplyResources(this._PictureBoxLogo, "_PictureBoxLogo");
			this._PictureBoxLogo.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.shield_red;
			this._PictureBoxLogo.Name = "_PictureBoxLogo";
			this._PictureBoxLogo.TabStop = false;
			// 
			// SuspiciousFileForm
			// 
			this.AcceptButton = this._ButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._ButtonCancel;
			this.Controls.Add(this._LabelFileName);
			this.Controls.Add(this._LabelDescr);
			this.Controls.Add(this._LabelMain);
			this.Controls.Add(this._PictureBoxLogo);
			this.Controls.Add(this._CheckBoxUnderstandRisk);
			this.Controls.Add(this._ButtonOK);
			this.Controls.Add(this._ButtonCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SuspiciousFileForm";
			this.Load += new System.EventHandler(this.SuspiciousFileForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button _ButtonCancel;
		private System.Windows.Forms.Button _ButtonOK;
		private System.Windows.Forms.CheckBox _CheckBoxUnderstandRisk;
		private System.Windows.Forms.PictureBox _PictureBoxLogo;
		private System.Windows.Forms.Label _LabelMain;
		private System.Windows.Forms.Label _LabelDescr;
		private System.Windows.Forms.Label _LabelFileName;
	}
}
