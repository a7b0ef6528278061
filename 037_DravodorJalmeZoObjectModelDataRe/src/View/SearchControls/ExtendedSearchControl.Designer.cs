namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	partial class ExtendedSearchControl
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtendedSearchControl));
			this._ToggleModeButton = new System.Windows.Forms.Button();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.SimpleSearchControl = new SearchControl();
			this.SuspendLayout();
			// 
			// _ToggleModeButton
			// 
			resources.ApplyResources(this._ToggleModeButton, "_ToggleModeButton");
			this._ToggleModeButton.Name = "_ToggleModeButton";
			this._ToolTip.SetToolTip(this._ToggleModeButton, resources.GetString("_ToggleModeButton.ToolTip"));
			this._ToggleModeButton.UseVisualStyleBackColor = true;
			this._ToggleModeButton.Click += new System.EventHandler(this._ToggleModeButton_Click);
			// 
			// _ToolTip
			// 
			this._ToolTip.IsBalloon = true;
			this._ToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this._ToolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			// 
			// SimpleSearchControl
			// 
			resources.ApplyResources(this.SimpleSearchControl, "SimpleSearchControl");
			this.SimpleSearchControl.Name = "SimpleSearchControl";
			this.SimpleSearchControl.SearchInSubObjects = false;
			this._ToolTip.SetToolTip(this.SimpleSearchControl, resources.GetString("SimpleSearchControl.ToolTip"));
			this.SimpleSearchControl.OnSearchRequested += new System.EventHandler(this.SimpleSearchControl_OnSearchRequested);
			this.SimpleSearchControl.OnKeyDownPressed += new System.EventHandler(this.SimpleSearchControl_OnKeyDownPressed);
			this.SimpleSearchControl.OnSearchRequestedByTimeout += new System.EventHandler(this.SimpleSearchControl_OnSearchRequestedByTimeout);
			this.SimpleSearchControl.OnClearRequested += new System.EventHandler(this.SimpleSearchControl_OnClearRequested);
			// 
			// ExtendedSearchControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ToggleModeButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.SimpleSearchControl);
			this.MinimumSize = new System.Drawing.Size(539, 31);
			this.Name = "ExtendedSearchControl";
			this._ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.ExtendedSearchControl_Load);
			this.ResumeLayout(false);

		}

		#endregion

		public SearchControl SimpleSearchControl;
		private System.Windows.Forms.Button _ToggleModeButton;
		private System.Windows.Forms.ToolTip _ToolTip;
		private System.Windows.Forms.Label label1;
	}
}
