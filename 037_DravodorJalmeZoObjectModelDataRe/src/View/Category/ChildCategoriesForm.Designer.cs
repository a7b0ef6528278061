namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
	partial class ChildCategoriesForm
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChildCategoriesForm));
			this._ButtonOK = new System.Windows.Forms.Button();
			this._ButtonCancel = new System.Windows.Forms.Button();
			this._ChildCategoriesView = new CategoriesList();
			this.SuspendLayout();
			// 
			// _ButtonOK
			// 
			resources.ApplyResources(this._ButtonOK, "_ButtonOK");
			this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ButtonOK.Name = "_ButtonOK";
			this._ButtonOK.UseVisualStyleBackColor = true;
			// 
			// _ButtonCancel
			// 
			resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
			this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._ButtonCancel.Name = "_ButtonCancel";
			this._ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// _ChildCategoriesView
			// 
			resources.ApplyResources(this._ChildCategoriesView, "_ChildCategoriesView");
			this._ChildCategoriesView.MultiSelect = false;
			this._ChildCategoriesView.Name = "_ChildCategoriesView";
			this._ChildCategoriesView.ItemSelectionChanged += new CategoriesList.CategoriesViewItemSelectionChangedEventHandler(this._ChildCategoriesView_ItemSelectionChanged);
			this._ChildCategoriesView.DoubleClick += new System.EventHandler(this._ChildCategoriesView_DoubleClick);
			// 
			// ChildCategoriesForm
			// 
			this.AcceptButton = this._ButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._ButtonCancel;
			this.Controls.Add(this._ButtonCancel);
			this.Controls.Add(this._ButtonOK);
			this.Controls.Add(this._ChildCategoriesView);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChildCategoriesForm";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
