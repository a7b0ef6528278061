namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
	partial class RoutePointFormPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.CheckBox _StartRouteOnFinish;
		private System.Windows.Forms.CheckBox _CloseMainFormAfterWizardFinished;
		private System.Windows.Forms.CheckBox _ApplyCurrentToAll;
		private System.Windows.Forms.Panel _MainPanel;
		private System.Windows.Forms.ToolTip _ToolTip;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutePointFormPage));
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._StartRouteOnFinish = new System.Windows.Forms.CheckBox();
			this._CloseMainFormAfterWizardFinished = new System.Windows.Forms.CheckBox();
			this._ApplyCurrentToAll = new System.Windows.Forms.CheckBox();
			this._MainPanel = new System.Windows.Forms.Panel();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AccessibleDescription = null;
			this._TableLayoutPanel.AccessibleName = null;
			resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
			this._TableLayoutPanel.BackgroundImage = null;
			this._TableLayoutPanel.Controls.Add(this._StartRouteOnFinish, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._CloseMainFormAfterWizardFinished, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._ApplyCurrentToAll, 0, 0);
			this._TableLayoutPanel.Font = null;
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._ToolTip.SetToolTip(this._TableLayoutPanel, resources.GetString("_TableLayoutPanel.ToolTip"));
			// 
			// _StartRouteOnFinish
			// 
			this._StartRouteOnFinish.AccessibleDescription = null;
			this._StartRouteOnFinish.AccessibleName = null;
			resources.ApplyResources(this._StartRouteOnFinish, "_StartRouteOnFinish");
			this._StartRouteOnFinish.BackgroundImage = null;
			this._StartRouteOnFinish.Font = null;
			this._StartRouteOnFinish.Name = "_StartRouteOnFinish";
			this._ToolTip.SetToolTip(this._StartRouteOnFinish, resources.GetString("_StartRouteOnFinish.ToolTip"));
			this._StartRouteOnFinish.UseVisualStyleBackColor = true;
			// 
			// _CloseMainFormAfterWizardFinished
			// 
			this._CloseMainFormAfterWizardFinished.AccessibleDescription = null;
			this._CloseMainFormAfterWizardFinished.AccessibleName = null;
			resources.ApplyResources(this._CloseMainFormAfterWizardFinished, "_CloseMainFormAfterWizardFinished");
			this._CloseMainFormAfterWizardFinished.BackgroundImage = null;
			this._CloseMainFormAfterWizardFinished.Font = null;
			this._CloseMainFormAfterWizardFinished.Name = "_CloseMainFormAfterWizardFinished";
			this._ToolTip.SetToolTip(this._CloseMainFormAfterWizardFinished, resources.GetString("_CloseMainFormAfterWizardFinished.ToolTip"));
			this._CloseMainFormAfterWizardFinished.UseVisualStyleBackColor = true;
			// 
			// _ApplyCurrentToAll
			// 
			this._ApplyCurrentToAll.AccessibleDescription = null;
			this._ApplyCurrentToAll.AccessibleName = null;
			resources.ApplyResources(this._ApplyCurrentToAll, "_ApplyCurrentToAll");
			this._ApplyCurrentToAll.BackgroundImage = null;
			this._ApplyCurrentToAll.Font = null;
			this._ApplyCurrentToAll.Name = "_ApplyCurrentToAll";
			this._ToolTip.SetToolTip(this._ApplyCurrentToAll, resources.GetString("_ApplyCurrentToAll.ToolTip"));
			this._ApplyCurrentToAll.UseVisualStyleBackColor = true;
			// 
			// _MainPanel
			// 
			this._MainPanel.AccessibleDescription = null;
			this._MainPanel.AccessibleName = null;
			resources.ApplyResources(this._MainPanel, "_MainPanel");
			this._MainPanel.BackgroundImage = null;
			this._MainPanel.Font = null;
			this._MainPanel.Name = "_MainPanel";
			this._ToolTip.SetToolTip(this._MainPanel, resources.GetString("_MainPanel.ToolTip"));
			// 
			// RoutePointFormPage
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this._MainPanel);
			this.Controls.Add(this._TableLayoutPanel);
			this.Font = null;
			this.Name = "RoutePointFormPage";
			this._ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Controls.SetChildIndex(this._TableLayoutPanel, 0);
			this.Controls.SetChildIndex(this._MainPanel, 0);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
