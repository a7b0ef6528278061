namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    partial class PlanDistributionDelegationControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanDistributionDelegationControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._PlanDistributionDelegationLabel = new System.Windows.Forms.Label();
            this._PlanDistributionDelegationPanel = new System.Windows.Forms.Panel();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._RemoveButton = new System.Windows.Forms.Button();
            this._AddButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this._PlanDistributionDelegationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._PlanDistributionDelegationLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._PlanDistributionDelegationPanel, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _PlanDistributionDelegationLabel
            // 
            resources.ApplyResources(this._PlanDistributionDelegationLabel, "_PlanDistributionDelegationLabel");
            this._PlanDistributionDelegationLabel.Name = "_PlanDistributionDelegationLabel";
            // 
            // _PlanDistributionDelegationPanel
            // 
            resources.ApplyResources(this._PlanDistributionDelegationPanel, "_PlanDistributionDelegationPanel");
            this._PlanDistributionDelegationPanel.Controls.Add(this._ObjectContainerControl);
            this._PlanDistributionDelegationPanel.Controls.Add(this._RemoveButton);
            this._PlanDistributionDelegationPanel.Controls.Add(this._AddButton);
            this._PlanDistributionDelegationPanel.Name = "_PlanDistributionDelegationPanel";
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
            this._ObjectContainerControl.IsVerticalSplitterMoved = false;
            this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ObjectContainerControl.SaveSettings = false;
            this._ObjectContainerControl.ShowLinkedDocument = false;
            this._ObjectContainerControl.ViewSite = null;
            // 
            // _RemoveButton
            // 
            resources.ApplyResources(this._RemoveButton, "_RemoveButton");
            this._RemoveButton.Name = "_RemoveButton";
            this._RemoveButton.UseVisualStyleBackColor = true;
            this._RemoveButton.Click += new System.EventHandler(this._RemoveButton_Click);
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // PlanDistributionDelegationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PlanDistributionDelegationControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._PlanDistributionDelegationPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _PlanDistributionDelegationLabel;
        private System.Windows.Forms.Panel _PlanDistributionDelegationPanel;
        private System.Windows.Forms.Button _AddButton;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
        private System.Windows.Forms.Button _RemoveButton;
    }
}
