namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.Views
{
	partial class RoutesViewsManager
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutesViewsManager));
			this._ColumnsGroupBox = new System.Windows.Forms.GroupBox();
			this._DefaultButton = new System.Windows.Forms.Button();
			this._ListView = new System.Windows.Forms.ListView();
			this._DownButton = new System.Windows.Forms.Button();
			this._UpButton = new System.Windows.Forms.Button();
			this._PreviewGroupBox = new System.Windows.Forms.GroupBox();
			this._SourceGrid = new SourceGrid.Grid();
			this._PictureBox = new System.Windows.Forms.PictureBox();
			this._InformationLabel = new System.Windows.Forms.Label();
			this._ColumnsGroupBox.SuspendLayout();
			this._PreviewGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _ColumnsGroupBox
			// 
			resources.ApplyResources(this._ColumnsGroupBox, "_ColumnsGroupBox");
			this._ColumnsGroupBox.Controls.Add(this._DefaultButton);
			this._ColumnsGroupBox.Controls.Add(this._ListView);
			this._ColumnsGroupBox.Controls.Add(this._DownButton);
			this._ColumnsGroupBox.Controls.Add(this._UpButton);
			this._ColumnsGroupBox.Name = "_ColumnsGroupBox";
			this._ColumnsGroupBox.TabStop = false;
			// 
			// _DefaultButton
			// 
			resources.ApplyResources(this._DefaultButton, "_DefaultButton");
			this._DefaultButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageUpdate;
			this._DefaultButton.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
			this._DefaultButton.Name = "_DefaultButton";
			this._DefaultButton.UseVisualStyleBackColor = true;
			this._DefaultButton.Click += new System.EventHandler(this._DefaultButton_Click);
			// 
			// _ListView
			// 
			resources.ApplyResources(this._ListView, "_ListView");
			this._ListView.CheckBoxes = true;
			this._ListView.Name = "_ListView";
			this._ListView.UseCompatibleStateImageBehavior = false;
			this._ListView.View = System.Windows.Forms.View.List;
			this._ListView.SelectedIndexChanged += new System.EventHandler(this._ListView_SelectedIndexChanged);
			// 
			// _DownButton
			// 
			resources.ApplyResources(this._DownButton, "_DownButton");
			this._DownButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ArrowDown_16x16;
			this._DownButton.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
			this._DownButton.Name = "_DownButton";
			this._DownButton.UseVisualStyleBackColor = true;
			this._DownButton.Click += new System.EventHandler(this._DownButton_Click);
			// 
			// _UpButton
			// 
			resources.ApplyResources(this._UpButton, "_UpButton");
			this._UpButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ArrowUp_16x16;
			this._UpButton.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
			this._UpButton.Name = "_UpButton";
			this._UpButton.UseVisualStyleBackColor = true;
			this._UpButton.Click += new System.EventHandler(this._UpButton_Click);
			// 
			// _PreviewGroupBox
			// 
			resources.ApplyResources(this._PreviewGroupBox, "_PreviewGroupBox");
			this._PreviewGroupBox.Controls.Add(this._SourceGrid);
			this._PreviewGroupBox.Name = "_PreviewGroupBox";
			this._PreviewGroupBox.TabStop = false;
			// 
			// _SourceGrid
			// 
			resources.ApplyResources(this._SourceGrid, "_SourceGrid");
			this._SourceGrid.BackColor = System.Drawing.SystemColors.Window;
			this._SourceGrid.MaxSpan = 10;
			this._SourceGrid.Name = "_SourceGrid";
			this._SourceGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this._SourceGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this._SourceGrid.TabStop = true;
			// 
			// _PictureBox
			// 
			resources.ApplyResources(this._PictureBox, "_PictureBox");
			this._PictureBox.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.FieldSettings;
			this._PictureBox.Name = "_PictureBox";
			this._PictureBox.TabStop = false;
			// 
			// _InformationLabel
			// 
			resources.ApplyResources(this._InformationLabel, "_InformationLabel");
			this._InformationLabel.ImageKey = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
			this._InformationLabel.Name = "_InformationLabel";
			// 
			// RoutesViewsManager
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._InformationLabel);
			this.Controls.Add(this._PictureBox);
			this.Controls.Add(this._PreviewGroupBox);
			this.Controls.Add(this._ColumnsGroupBox);
			this.Name = "RoutesViewsManager";
			this._ColumnsGroupBox.ResumeLayout(false);
			this._PreviewGroupBox.ResumeLayout(false);
			this._PreviewGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox _ColumnsGroupBox;
		private System.Windows.Forms.Button _DownButton;
		private System.Windows.Forms.Button _UpButton;
		private System.Windows.Forms.ListView _ListView;
		private System.Windows.Forms.Button _DefaultButton;
		private System.Windows.Forms.GroupBox _PreviewGroupBox;
		private SourceGrid.Grid _SourceGrid;
		private System.Windows.Forms.PictureBox _PictureBox;
		private System.Windows.Forms.Label _InformationLabel;
	}
}
