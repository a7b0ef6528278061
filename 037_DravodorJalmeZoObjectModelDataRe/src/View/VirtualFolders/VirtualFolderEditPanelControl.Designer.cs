namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
{
	partial class VirtualFolderEditPanelControl
	{
		/// <summary>
		/// Контейнер компонентов.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освобождает используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Признак освобождения управляемых ресурсов.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose(disposing)

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualFolderEditPanelControl));
			this._TitleLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._VirtualContainerCheckBox = new System.Windows.Forms.CheckBox();
			this._DescriptionLabel = new System.Windows.Forms.Label();
			this._TitleTextBox = new System.Windows.Forms.TextBox();
			this._DataSourcesLabel = new System.Windows.Forms.Label();
			this._DataSourcesTextBox = new System.Windows.Forms.TextBox();
			this._SelectDataSourcesButton = new System.Windows.Forms.Button();
			this._ProcessChildrenCheckBox = new System.Windows.Forms.CheckBox();
			this._EnableObjectCreationCheckBox = new System.Windows.Forms.CheckBox();
			this._WholeDatabaseSearchCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _TitleLabel
			// 
			resources.ApplyResources(this._TitleLabel, "_TitleLabel");
			this._TitleLabel.Name = "_TitleLabel";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Name = "label2";
			// 
			// _VirtualContainerCheckBox
			// 
			resources.ApplyResources(this._VirtualContainerCheckBox, "_VirtualContainerCheckBox");
			this._VirtualContainerCheckBox.Name = "_VirtualContainerCheckBox";
			this._VirtualContainerCheckBox.UseVisualStyleBackColor = true;
			this._VirtualContainerCheckBox.CheckedChanged += new System.EventHandler(this._VirtualContainerCheckBox_CheckedChanged);
			// 
			// _DescriptionLabel
			// 
			resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
			this._DescriptionLabel.Name = "_DescriptionLabel";
			// 
			// _TitleTextBox
			// 
			resources.ApplyResources(this._TitleTextBox, "_TitleTextBox");
			this._TitleTextBox.Name = "_TitleTextBox";
			this._TitleTextBox.TextChanged += new System.EventHandler(this._TitleTextBox_TextChanged);
			// 
			// _DataSourcesLabel
			// 
			resources.ApplyResources(this._DataSourcesLabel, "_DataSourcesLabel");
			this._DataSourcesLabel.Name = "_DataSourcesLabel";
			// 
			// _DataSourcesTextBox
			// 
			resources.ApplyResources(this._DataSourcesTextBox, "_DataSourcesTextBox");
			this._DataSourcesTextBox.Name = "_DataSourcesTextBox";
			this._DataSourcesTextBox.ReadOnly = true;
			// 
			// _SelectDataSourcesButton
			// 
			resources.ApplyResources(this._SelectDataSourcesButton, "_SelectDataSourcesButton");
			this._SelectDataSourcesButton.Name = "_SelectDataSourcesButton";
			this._SelectDataSourcesButton.UseVisualStyleBackColor = true;
			this._SelectDataSourcesButton.Click += new System.EventHandler(this._SelectDataSourcesButton_Click);
			// 
			// _ProcessChildrenCheckBox
			// 
			resources.ApplyResources(this._ProcessChildrenCheckBox, "_ProcessChildrenCheckBox");
			this._ProcessChildrenCheckBox.Name = "_ProcessChildrenCheckBox";
			this._ProcessChildrenCheckBox.UseVisualStyleBackColor = true;
			this._ProcessChildrenCheckBox.CheckedChanged += new System.EventHandler(this._ProcessChildrenCheckBox_CheckedChanged);
			// 
			// _EnableObjectCreationCheckBox
			// 
			resources.ApplyResources(this._EnableObjectCreationCheckBox, "_EnableObjectCreationCheckBox");
			this._EnableObjectCreationCheckBox.Name = "_EnableObjectCreationCheckBox";
			this._EnableObjectCreationCheckBox.UseVisualStyleBackColor = true;
			this._EnableObjectCreationCheckBox.CheckedChanged += new System.EventHandler(this._EnableObjectCreationCheckBox_CheckedChanged);
			// 
			// _WholeDatabaseSearchCheckBox
			// 
			resources.ApplyResources(this._WholeDatabaseSearchCheckBox, "_WholeDatabaseSearchCheckBox");
			this._WholeDatabaseSearchCheckBox.Name = "_WholeDatabaseSearchCheckBox";
			this._WholeDatabaseSearchCheckBox.UseVisualStyleBackColor = true;
			this._WholeDatabaseSearchCheckBox.CheckedChanged += new System.EventHandler(this._WholeDatabaseSearchCheckBox_CheckedChanged);
			// 
			// VirtualFolderEditPanelControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._WholeDatabaseSearchCheckBox);
			this.Controls.Add(this._EnableObjectCreationCheckBox);
			this.Controls.Add(this._ProcessChildrenCheckBox);
			this.Controls.Add(this._SelectDataSourcesButton);
			this.Controls.Add(this._DataSourcesTextBox);
			this.Controls.Add(this._DataSourcesLabel);
			this.Controls.Add(this._TitleTextBox);
			this.Controls.Add(this._DescriptionLabel);
			this.Controls.Add(this._VirtualContainerCheckBox);
			this.Controls.Add(this._TitleLabel);
			this.Controls.Add(this.label2);
			this.Name = "VirtualFolderEditPanelControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		} // InitializeComponent()

		#endregion

		private System.Windows.Forms.Label _TitleLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox _VirtualContainerCheckBox;
		private System.Windows.Forms.Label _DescriptionLabel;
		private System.Windows.Forms.TextBox _TitleTextBox;
		private System.Windows.Forms.Label _DataSourcesLabel;
		private System.Windows.Forms.TextBox _DataSourcesTextBox;
		private System.Windows.Forms.Button _SelectDataSourcesButton;
		private System.Windows.Forms.CheckBox _ProcessChildrenCheckBox;
		private System.Windows.Forms.CheckBox _EnableObjectCreationCheckBox;
		private System.Windows.Forms.CheckBox _WholeDatabaseSearchCheckBox;
	} // class VirtualFolderEditPanelControl
} // namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders
