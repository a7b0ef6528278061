namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls {
	partial class SearchControl {
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchControl));
			this._SearchButton = new System.Windows.Forms.Button();
			this._ClearButton = new System.Windows.Forms.Button();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._AttributesComboBox = new System.Windows.Forms.ComboBox();
			this._SearchInEmbeddedObjects = new System.Windows.Forms.CheckBox();
			this._SearchLineControl = new SearchLineControl();
			this.SuspendLayout();
			// 
			// _SearchButton
			// 
			resources.ApplyResources(this._SearchButton, "_SearchButton");
			this._SearchButton.Name = "_SearchButton";
			this._ToolTip.SetToolTip(this._SearchButton, resources.GetString("_SearchButton.ToolTip"));
			this._SearchButton.UseVisualStyleBackColor = true;
			this._SearchButton.Click += new System.EventHandler(this._SearchButton_Click);
			// 
			// _ClearButton
			// 
			resources.ApplyResources(this._ClearButton, "_ClearButton");
			this._ClearButton.Name = "_ClearButton";
			this._ToolTip.SetToolTip(this._ClearButton, resources.GetString("_ClearButton.ToolTip"));
			this._ClearButton.UseVisualStyleBackColor = true;
			this._ClearButton.Click += new System.EventHandler(this._ClearButton_Click);
			// 
			// _AttributesComboBox
			// 
			resources.ApplyResources(this._AttributesComboBox, "_AttributesComboBox");
			this._AttributesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._AttributesComboBox.FormattingEnabled = true;
			this._AttributesComboBox.Name = "_AttributesComboBox";
			this._ToolTip.SetToolTip(this._AttributesComboBox, resources.GetString("_AttributesComboBox.ToolTip"));
			this._AttributesComboBox.SelectedIndexChanged += new System.EventHandler(this._AttributesComboBox_SelectedIndexChanged);
			// 
			// _SearchInEmbeddedObjects
			// 
			resources.ApplyResources(this._SearchInEmbeddedObjects, "_SearchInEmbeddedObjects");
			this._SearchInEmbeddedObjects.Name = "_SearchInEmbeddedObjects";
			this._ToolTip.SetToolTip(this._SearchInEmbeddedObjects, resources.GetString("_SearchInEmbeddedObjects.ToolTip"));
			this._SearchInEmbeddedObjects.CheckedChanged += new System.EventHandler(this._SearchInEmbeddedObjects_CheckedChanged);
			// 
			// _SearchLineControl
			// 
			resources.ApplyResources(this._SearchLineControl, "_SearchLineControl");
			this._SearchLineControl.MinimumSize = new System.Drawing.Size(411, 27);
			this._SearchLineControl.Name = "_SearchLineControl";
			this._ToolTip.SetToolTip(this._SearchLineControl, resources.GetString("_SearchLineControl.ToolTip"));
			// 
			// SearchControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._SearchInEmbeddedObjects);
			this.Controls.Add(this._SearchLineControl);
			this.Controls.Add(this._ClearButton);
			this.Controls.Add(this._AttributesComboBox);
			this.Controls.Add(this._SearchButton);
			this.MinimumSize = new System.Drawing.Size(225, 24);
			this.Name = "SearchControl";
			this.Load += new System.EventHandler(this.SearchControl_Load);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button _SearchButton;
		private System.Windows.Forms.Button _ClearButton;
		private System.Windows.Forms.ToolTip _ToolTip;
		private System.Windows.Forms.ComboBox _AttributesComboBox;
		private System.Windows.Forms.CheckBox _SearchInEmbeddedObjects;
		private SearchLineControl _SearchLineControl;
	}
}
