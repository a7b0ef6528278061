namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	partial class ProgressPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ProgressPage ) );
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this._LabelConfigText = new System.Windows.Forms.Label();
			this._SkipButton = new System.Windows.Forms.Button();
			this._DataGridView = new System.Windows.Forms.DataGridView();
			this._ColumnImage = new System.Windows.Forms.DataGridViewImageColumn();
			this._ColumnText = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._PictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _LabelConfigText
			// 
			resources.ApplyResources( this._LabelConfigText, "_LabelConfigText" );
			this._LabelConfigText.Name = "_LabelConfigText";
			// 
			// _SkipButton
			// 
			resources.ApplyResources( this._SkipButton, "_SkipButton" );
			this._SkipButton.Name = "_SkipButton";
			this._SkipButton.UseVisualStyleBackColor = true;
			this._SkipButton.Click += new System.EventHandler( this._SkipButton_Click );
			// 
			// _DataGridView
			// 
			this._DataGridView.AllowUserToAddRows = false;
			this._DataGridView.AllowUserToDeleteRows = false;
			this._DataGridView.AllowUserToResizeColumns = false;
			this._DataGridView.AllowUserToResizeRows = false;
			resources.ApplyResources( this._DataGridView, "_DataGridView" );
			this._DataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
			this._DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._DataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._DataGridView.ColumnHeadersVisible = false;
			this._DataGridView.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
			this._ColumnImage,
			this._ColumnText} );
			this._DataGridView.GridColor = System.Drawing.SystemColors.Control;
			this._DataGridView.Name = "_DataGridView";
			this._DataGridView.ReadOnly = true;
			this._DataGridView.RowHeadersVisible = false;
			// 
			// _ColumnImage
			// 
			this._ColumnImage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.NullValue = ((object)(resources.GetObject( "dataGridViewCellStyle1.NullValue" )));
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._ColumnImage.DefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources( this._ColumnImage, "_ColumnImage" );
			this._ColumnImage.Name = "_ColumnImage";
			this._ColumnImage.ReadOnly = true;
			// 
			// _ColumnText
			// 
			this._ColumnText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			this._ColumnText.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources( this._ColumnText, "_ColumnText" );
			this._ColumnText.Name = "_ColumnText";
			this._ColumnText.ReadOnly = true;
			this._ColumnText.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// _PictureBox
			// 
			resources.ApplyResources( this._PictureBox, "_PictureBox" );
			this._PictureBox.Name = "_PictureBox";
			this._PictureBox.TabStop = false;
			// 
			// $this
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._PictureBox );
			this.Controls.Add( this._DataGridView );
			this.Controls.Add( this._SkipButton );
			this.Controls.Add( this._LabelConfigText );
			this.Name = "ProgressPage";
			this.Controls.SetChildIndex( this._LabelConfigText, 0 );
			this.Controls.SetChildIndex( this._SkipButton, 0 );
			this.Controls.SetChildIndex( this._DataGridView, 0 );
			this.Controls.SetChildIndex( this._PictureBox, 0 );
			((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.Label _LabelConfigText;
		private System.Windows.Forms.Button _SkipButton;
		private System.Windows.Forms.DataGridView _DataGridView;
		private System.Windows.Forms.PictureBox _PictureBox;
		private System.Windows.Forms.DataGridViewImageColumn _ColumnImage;
		private System.Windows.Forms.DataGridViewTextBoxColumn _ColumnText;
	}
}
