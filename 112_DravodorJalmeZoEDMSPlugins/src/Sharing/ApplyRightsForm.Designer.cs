namespace Dravodor.JalmeZo.EDMS.Plugins.Sharing
{
	partial class ApplyRightsForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyRightsForm));
			this._ButtonClose = new System.Windows.Forms.Button();
			this._ButtonOK = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// _ButtonClose
			// 
			resources.ApplyResources(this._ButtonClose, "_ButtonClose");
			this._ButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._ButtonClose.Name = "_ButtonClose";
			this._ButtonClose.UseVisualStyleBackColor = true;
			this._ButtonClose.Click += new System.EventHandler(this._ButtonClose_Click);
			// 
			// _ButtonOK
			// 
			resources.ApplyResources(this._ButtonOK, "_ButtonOK");
			this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ButtonOK.Name = "_ButtonOK";
			this._ButtonOK.UseVisualStyleBackColor = true;
			this._ButtonOK.Click += new System.EventHandler(this._ButtonOK_Click);
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Resource.Image_ApplyEDMSRights;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// ApplyRightsForm
			// 
			this.AcceptButton = this._ButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._ButtonClose;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this._ButtonOK);
			this.Controls.Add(this._ButtonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApplyRightsForm";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button _ButtonClose;
		private System.Windows.Forms.Button _ButtonOK;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
	}
}
