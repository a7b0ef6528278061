namespace Dravodor.JalmeZo.Preview
{
	partial class FilePreviewHandlerHostControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer _TimerResize;
		private System.Windows.Forms.Label _LabelInfo;
		private System.Windows.Forms.PictureBox _PictureBoxInfo;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				_ReleaseAllObjects();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._TimerResize = new System.Windows.Forms.Timer(this.components);
			this._LabelInfo = new System.Windows.Forms.Label();
			this._PictureBoxInfo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// _TimerResize
			// 
			this._TimerResize.Interval = 60;
			this._TimerResize.Tick += new System.EventHandler(this._TimerResize_Tick);
			// 
			// _LabelInfo
			// 
			this._LabelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._LabelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this._LabelInfo.Location = new System.Drawing.Point(75, 11);
			this._LabelInfo.Name = "_LabelInfo";
			this._LabelInfo.Size = new System.Drawing.Size(330, 263);
			this._LabelInfo.TabIndex = 0;
			this._LabelInfo.Text = "Предварительный просмотр файла невозможен. Установите средство предварительного просмотра для файлов этого типа";
			// 
			// _PictureBoxInfo
			// 
			this._PictureBoxInfo.Image = global::Dravodor.JalmeZo.Preview.Properties.Resources.WizardErrorLogo;
			this._PictureBoxInfo.Location = new System.Drawing.Point(8, 11);
			this._PictureBoxInfo.Name = "_PictureBoxInfo";
			this._PictureBoxInfo.Size = new System.Drawing.Size(58, 65);
			this._PictureBoxInfo.TabIndex = 1;
			this._PictureBoxInfo.TabStop = false;
			// 
			// FilePreviewHandlerHostControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._PictureBoxInfo);
			this.Controls.Add(this._LabelInfo);
			this.Name = "FilePreviewHandlerHostControl";
			this.Size = new System.Drawing.Size(408, 274);
			((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
