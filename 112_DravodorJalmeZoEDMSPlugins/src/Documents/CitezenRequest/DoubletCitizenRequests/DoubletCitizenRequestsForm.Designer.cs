namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.DoubletCitizenRequests
{
	partial class DoubletCitizenRequestsForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoubletCitizenRequestsForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this._CaptionLabel = new System.Windows.Forms.Label();
			this._DescriptionLabel = new System.Windows.Forms.Label();
			this._CitizenRequestsDataGridView = new System.Windows.Forms.DataGridView();
			this.ColumnCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnContent = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._OKButton = new System.Windows.Forms.Button();
			this._RequestAndDoubletRequestLabel = new System.Windows.Forms.Label();
			this._NextRegNumLabel = new System.Windows.Forms.Label();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._CancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._CitizenRequestsDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// _CaptionLabel
			// 
			resources.ApplyResources(this._CaptionLabel, "_CaptionLabel");
			this._CaptionLabel.Name = "_CaptionLabel";
			// 
			// _DescriptionLabel
			// 
			resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
			this._DescriptionLabel.Name = "_DescriptionLabel";
			// 
			// _CitizenRequestsDataGridView
			// 
			this._CitizenRequestsDataGridView.AllowUserToAddRows = false;
			this._CitizenRequestsDataGridView.AllowUserToDeleteRows = false;
			this._CitizenRequestsDataGridView.AllowUserToResizeColumns = false;
			this._CitizenRequestsDataGridView.AllowUserToResizeRows = false;
			resources.ApplyResources(this._CitizenRequestsDataGridView, "_CitizenRequestsDataGridView");
			this._CitizenRequestsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._CitizenRequestsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheck,
            this.ColumnName,
            this.ColumnContent});
			this._CitizenRequestsDataGridView.MultiSelect = false;
			this._CitizenRequestsDataGridView.Name = "_CitizenRequestsDataGridView";
			this._CitizenRequestsDataGridView.RowHeadersVisible = false;
			this._CitizenRequestsDataGridView.RowTemplate.Height = 24;
			this._CitizenRequestsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._CitizenRequestsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._CitizenRequestsDataGridView_CellContentClick);
			this._CitizenRequestsDataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this._CitizenRequestsDataGridView_EditingControlShowing);
			// 
			// ColumnCheck
			// 
			resources.ApplyResources(this.ColumnCheck, "ColumnCheck");
			this.ColumnCheck.Name = "ColumnCheck";
			// 
			// ColumnName
			// 
			resources.ApplyResources(this.ColumnName, "ColumnName");
			this.ColumnName.Name = "ColumnName";
			// 
			// ColumnContent
			// 
			this.ColumnContent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.ColumnContent, "ColumnContent");
			this.ColumnContent.Name = "ColumnContent";
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _RequestAndDoubletRequestLabel
			// 
			resources.ApplyResources(this._RequestAndDoubletRequestLabel, "_RequestAndDoubletRequestLabel");
			this._RequestAndDoubletRequestLabel.Name = "_RequestAndDoubletRequestLabel";
			// 
			// _NextRegNumLabel
			// 
			resources.ApplyResources(this._NextRegNumLabel, "_NextRegNumLabel");
			this._NextRegNumLabel.Name = "_NextRegNumLabel";
			// 
			// dataGridViewTextBoxColumn1
			// 
			resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// DoubletCitizenRequestsForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._NextRegNumLabel);
			this.Controls.Add(this._RequestAndDoubletRequestLabel);
			this.Controls.Add(this._OKButton);
			this.Controls.Add(this._CitizenRequestsDataGridView);
			this.Controls.Add(this._DescriptionLabel);
			this.Controls.Add(this._CaptionLabel);
			this.Controls.Add(this.pictureBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DoubletCitizenRequestsForm";
			this.Load += new System.EventHandler(this.DoubletCitizenRequestsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._CitizenRequestsDataGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label _CaptionLabel;
		private System.Windows.Forms.Label _DescriptionLabel;
		private System.Windows.Forms.DataGridView _CitizenRequestsDataGridView;
		private System.Windows.Forms.Button _OKButton;
		private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DoubletData>> _SortedCitizenRequest;
		private System.Windows.Forms.Label _RequestAndDoubletRequestLabel;
		private System.Windows.Forms.Label _NextRegNumLabel;
		private int _RowIndex = -1;
		private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnCheck;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnContent;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        private Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder _ParentHolder;
		private string _NextDoubletNumber;
        private System.Windows.Forms.Button _CancelButton;
    }
}
