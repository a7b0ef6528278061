namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
	partial class KnownConnectionStringsRegistryControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle columnHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KnownConnectionStringsRegistryControl));
			this._DataGridView = new System.Windows.Forms.DataGridView();
			this._BindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this._InformationAboutErrorsPanel = new System.Windows.Forms.Panel();
			this.infoPictureBox = new System.Windows.Forms.PictureBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this._NameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._ConnectionStringDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._ScopeDataGridViewComboBoxCell = new System.Windows.Forms.DataGridViewComboBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._BindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this._InformationAboutErrorsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.infoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _DataGridView
			// 
			this._DataGridView.AllowUserToResizeRows = false;
			this._DataGridView.AutoGenerateColumns = false;
			this._DataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			columnHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			columnHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
			columnHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			columnHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			columnHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			columnHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			columnHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this._DataGridView.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
			this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this._DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this._NameDataGridViewTextBoxColumn,
				this._ConnectionStringDataGridViewTextBoxColumn,
				this._ScopeDataGridViewComboBoxCell});
			this._DataGridView.DataSource = this._BindingSource;
			defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
			defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._DataGridView.DefaultCellStyle = defaultCellStyle;
			resources.ApplyResources(this._DataGridView, "_DataGridView");
			this._DataGridView.Name = "_DataGridView";
			rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
			rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this._DataGridView.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
			this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._DataGridView.CellErrorTextNeeded += new System.Windows.Forms.DataGridViewCellErrorTextNeededEventHandler(this._DataGridView_CellErrorTextNeeded);
			// 
			// _BindingSource
			// 
			this._BindingSource.AllowNew = true;
			this._BindingSource.DataSource = typeof(KnownConnectionStringsRegistryControl.Item);
			this._BindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this._BindingSource_AddingNew);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// _InformationAboutErrorsPanel
			// 
			this._InformationAboutErrorsPanel.Controls.Add(this.infoPictureBox);
			this._InformationAboutErrorsPanel.Controls.Add(this.infoLabel);
			resources.ApplyResources(this._InformationAboutErrorsPanel, "_InformationAboutErrorsPanel");
			this._InformationAboutErrorsPanel.Name = "_InformationAboutErrorsPanel";
			// 
			// infoPictureBox
			// 
			this.infoPictureBox.Image = global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Properties.Resources.eventlogInfo;
			resources.ApplyResources(this.infoPictureBox, "infoPictureBox");
			this.infoPictureBox.Name = "infoPictureBox";
			this.infoPictureBox.TabStop = false;
			// 
			// infoLabel
			// 
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.Name = "infoLabel";
			// 
			// _NameDataGridViewTextBoxColumn
			// 
			this._NameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this._NameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			resources.ApplyResources(this._NameDataGridViewTextBoxColumn, "_NameDataGridViewTextBoxColumn");
			this._NameDataGridViewTextBoxColumn.Name = "_NameDataGridViewTextBoxColumn";
			// 
			// _ConnectionStringDataGridViewTextBoxColumn
			// 
			this._ConnectionStringDataGridViewTextBoxColumn.DataPropertyName = "ConnectionString";
			resources.ApplyResources(this._ConnectionStringDataGridViewTextBoxColumn, "_ConnectionStringDataGridViewTextBoxColumn");
			this._ConnectionStringDataGridViewTextBoxColumn.Name = "_ConnectionStringDataGridViewTextBoxColumn";
			// 
			// _ScopeDataGridViewComboBoxCell
			// 
			this._ScopeDataGridViewComboBoxCell.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this._ScopeDataGridViewComboBoxCell.DataPropertyName = "Scope";
			resources.ApplyResources(this._ScopeDataGridViewComboBoxCell, "_ScopeDataGridViewComboBoxCell");
			this._ScopeDataGridViewComboBoxCell.Items.AddRange(new object[] {
				"Пользователь",
				"Компьютер"});
			this._ScopeDataGridViewComboBoxCell.Name = "_ScopeDataGridViewComboBoxCell";
			this._ScopeDataGridViewComboBoxCell.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this._ScopeDataGridViewComboBoxCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// KnownConnectionStringsRegistryControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._DataGridView);
			this.Controls.Add(this._InformationAboutErrorsPanel);
			this.Name = "KnownConnectionStringsRegistryControl";
			this.Load += new System.EventHandler(this.KnownConnectionStringsControl_Load);
			((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._BindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this._InformationAboutErrorsPanel.ResumeLayout(false);
			this._InformationAboutErrorsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.infoPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.DataGridView _DataGridView;
		private System.Windows.Forms.BindingSource _BindingSource;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Panel _InformationAboutErrorsPanel;
		private System.Windows.Forms.PictureBox infoPictureBox;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.DataGridViewTextBoxColumn _NameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn _ConnectionStringDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn _ScopeDataGridViewComboBoxCell;
	}
}
