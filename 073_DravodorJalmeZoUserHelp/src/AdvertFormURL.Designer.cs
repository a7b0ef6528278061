namespace Dravodor.JalmeZo.UserHelp
{
	partial class AdvertFormURL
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

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvertFormURL));
			this._PictureBox = new System.Windows.Forms.PictureBox();
			this._LinkLabel = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _PictureBox
			// 
			resources.ApplyResources(this._PictureBox, "_PictureBox");
			this._PictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this._PictureBox.Name = "_PictureBox";
			this._PictureBox.TabStop = false;
			this._PictureBox.Click += new System.EventHandler(this._PictureBox_Click);
			// 
			// _LinkLabel
			// 
			resources.ApplyResources(this._LinkLabel, "_LinkLabel");
			this._LinkLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this._LinkLabel.Name = "_LinkLabel";
			this._LinkLabel.TabStop = true;
			this._LinkLabel.UseCompatibleTextRendering = true;
			this._LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._LinkLabel_LinkClicked);
			// 
			// AdvertFormURL
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._LinkLabel);
			this.Controls.Add(this._PictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvertForm";
			this.Load += new System.EventHandler(this.AdvertForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.PictureBox _PictureBox;
		private System.Windows.Forms.LinkLabel _LinkLabel;
	}
}
