namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
	partial class CategoriesList
	{
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoriesList));
			this._ListChildCategories = new System.Windows.Forms.ListView();
			this._ColumnCategoryDisplayName = new System.Windows.Forms.ColumnHeader();
			this._ColumnCategoryDescription = new System.Windows.Forms.ColumnHeader();
			this._ColumnCategoryUniqueName = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// _ListChildCategories
			// 
			this._ListChildCategories.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this._ColumnCategoryDisplayName,
			this._ColumnCategoryDescription,
			this._ColumnCategoryUniqueName});
			resources.ApplyResources(this._ListChildCategories, "_ListChildCategories");
			this._ListChildCategories.FullRowSelect = true;
			this._ListChildCategories.Name = "_ListChildCategories";
			this._ListChildCategories.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._ListChildCategories.UseCompatibleStateImageBehavior = false;
			this._ListChildCategories.View = System.Windows.Forms.View.Details;
			this._ListChildCategories.DoubleClick += new System.EventHandler(this._ListChildCategories_DoubleClick);
			this._ListChildCategories.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this._ListChildCategories_ItemSelectionChanged);
			// 
			// _ColumnCategoryDisplayName
			// 
			resources.ApplyResources(this._ColumnCategoryDisplayName, "_ColumnCategoryDisplayName");
			// 
			// _ColumnCategoryDescription
			// 
			resources.ApplyResources(this._ColumnCategoryDescription, "_ColumnCategoryDescription");
			// 
			// _ColumnCategoryUniqueName
			// 
			this._ColumnCategoryUniqueName.Name = "_ColumnCategoryUniqueName";
			resources.ApplyResources(this._ColumnCategoryUniqueName, "_ColumnCategoryUniqueName");
			// 
			// CategoriesList
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ListChildCategories);
			this.Name = "CategoriesList";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListView _ListChildCategories;
		private System.Windows.Forms.ColumnHeader _ColumnCategoryDisplayName;
		private System.Windows.Forms.ColumnHeader _ColumnCategoryUniqueName;
		private System.Windows.Forms.ColumnHeader _ColumnCategoryDescription;
	}
}
