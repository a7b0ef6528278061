namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    partial class ResultOfApprovalForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultOfApprovalForm));
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._ComboBoxContainerView_Version = new Dravodor.JalmeZo.EDMS.Plugins.Approval.ComboBoxContainerView(this.components);
            this._Label_Version = new System.Windows.Forms.Label();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._GroupBox.SuspendLayout();
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBox
            // 
            this._GroupBox.Controls.Add(this._SplitContainer);
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._ComboBoxContainerView_Version);
            this._SplitContainer.Panel1.Controls.Add(this._Label_Version);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._ObjectContainerControl);
            this._SplitContainer.TabStop = false;
            // 
            // _ComboBoxContainerView_Version
            // 
            resources.ApplyResources(this._ComboBoxContainerView_Version, "_ComboBoxContainerView_Version");
            this._ComboBoxContainerView_Version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxContainerView_Version.FormattingEnabled = true;
            this._ComboBoxContainerView_Version.Name = "_ComboBoxContainerView_Version";
            // 
            // _Label_Version
            // 
            resources.ApplyResources(this._Label_Version, "_Label_Version");
            this._Label_Version.Name = "_Label_Version";
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.SplitterDistance = 256;
            // 
            // ResultOfApprovalForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBox);
            this.Name = "ResultOfApprovalForm";
            this._GroupBox.ResumeLayout(false);
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel1.PerformLayout();
            this._SplitContainer.Panel2.ResumeLayout(false);
            this._SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _GroupBox;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
        private System.Windows.Forms.SplitContainer _SplitContainer;
        private System.Windows.Forms.Label _Label_Version;
        private ComboBoxContainerView _ComboBoxContainerView_Version;

    }
}
