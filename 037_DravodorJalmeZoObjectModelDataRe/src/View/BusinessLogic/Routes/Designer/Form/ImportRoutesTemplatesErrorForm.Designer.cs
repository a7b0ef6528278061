namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
	partial class ImportRoutesTemplatesErrorForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportRoutesTemplatesErrorForm));
			this._OKButton = new System.Windows.Forms.Button();
			this._ErrorGroupBox = new System.Windows.Forms.GroupBox();
			this._ErrorListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._ErrorGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _OKButton
			// 
			resources.ApplyResources(this._OKButton, "_OKButton");
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _ErrorGroupBox
			// 
			resources.ApplyResources(this._ErrorGroupBox, "_ErrorGroupBox");
			this._ErrorGroupBox.Controls.Add(this._ErrorListView);
			this._ErrorGroupBox.Name = "_ErrorGroupBox";
			this._ErrorGroupBox.TabStop = false;
			// 
			// _ErrorListView
			// 
			resources.ApplyResources(this._ErrorListView, "_ErrorListView");
			this._ErrorListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this._ErrorListView.Name = "_ErrorListView";
			this._ErrorListView.UseCompatibleStateImageBehavior = false;
			this._ErrorListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// ImportRoutesTemplatesErrorForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ErrorGroupBox);
			this.Controls.Add(this._OKButton);
			this.Name = "ImportRoutesTemplatesErrorForm";
			this.Load += new System.EventHandler(this.ImportRoutesTemplatesErrorForm_Load);
			this._ErrorGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.GroupBox _ErrorGroupBox;
		private System.Windows.Forms.ListView _ErrorListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
	}
}
