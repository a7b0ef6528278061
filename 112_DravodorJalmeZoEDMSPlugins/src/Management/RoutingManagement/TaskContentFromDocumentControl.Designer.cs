namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class TaskContentFromDocumentControl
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskContentFromDocumentControl));
            this._GroupBoxDontCopyContentTextToTaskText = new System.Windows.Forms.GroupBox();
            this._LinkLabelDontSubtTaskContent = new System.Windows.Forms.LinkLabel();
            this._LabelDontSubstituteTaskText = new System.Windows.Forms.Label();
            this._PictureBoxTaskContent = new System.Windows.Forms.PictureBox();
            this._ContentTaskCheckBox = new System.Windows.Forms.CheckBox();
            this._GroupBoxDontCopyContentTextToTaskText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxTaskContent)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBoxDontCopyContentTextToTaskText
            // 
            resources.ApplyResources(this._GroupBoxDontCopyContentTextToTaskText, "_GroupBoxDontCopyContentTextToTaskText");
            this._GroupBoxDontCopyContentTextToTaskText.Controls.Add(this._LinkLabelDontSubtTaskContent);
            this._GroupBoxDontCopyContentTextToTaskText.Controls.Add(this._LabelDontSubstituteTaskText);
            this._GroupBoxDontCopyContentTextToTaskText.Controls.Add(this._PictureBoxTaskContent);
            this._GroupBoxDontCopyContentTextToTaskText.Controls.Add(this._ContentTaskCheckBox);
            this._GroupBoxDontCopyContentTextToTaskText.Name = "_GroupBoxDontCopyContentTextToTaskText";
            this._GroupBoxDontCopyContentTextToTaskText.TabStop = false;
            // 
            // _LinkLabelDontSubtTaskContent
            // 
            resources.ApplyResources(this._LinkLabelDontSubtTaskContent, "_LinkLabelDontSubtTaskContent");
            this._LinkLabelDontSubtTaskContent.Name = "_LinkLabelDontSubtTaskContent";
            this._LinkLabelDontSubtTaskContent.TabStop = true;
            // 
            // _LabelDontSubstituteTaskText
            // 
            resources.ApplyResources(this._LabelDontSubstituteTaskText, "_LabelDontSubstituteTaskText");
            this._LabelDontSubstituteTaskText.Name = "_LabelDontSubstituteTaskText";
            // 
            // _PictureBoxTaskContent
            // 
            resources.ApplyResources(this._PictureBoxTaskContent, "_PictureBoxTaskContent");
            this._PictureBoxTaskContent.Image = global::Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.document_text;
            this._PictureBoxTaskContent.Name = "_PictureBoxTaskContent";
            this._PictureBoxTaskContent.TabStop = false;
            // 
            // _ContentTaskCheckBox
            // 
            resources.ApplyResources(this._ContentTaskCheckBox, "_ContentTaskCheckBox");
            this._ContentTaskCheckBox.Name = "_ContentTaskCheckBox";
            this._ContentTaskCheckBox.UseVisualStyleBackColor = true;
            // 
            // TaskContentFromDocumentControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxDontCopyContentTextToTaskText);
            this.Name = "TaskContentFromDocumentControl";
            this._GroupBoxDontCopyContentTextToTaskText.ResumeLayout(false);
            this._GroupBoxDontCopyContentTextToTaskText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxTaskContent)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox _GroupBoxDontCopyContentTextToTaskText;
        private System.Windows.Forms.LinkLabel _LinkLabelDontSubtTaskContent;
        private System.Windows.Forms.Label _LabelDontSubstituteTaskText;
        private System.Windows.Forms.PictureBox _PictureBoxTaskContent;
        private System.Windows.Forms.CheckBox _ContentTaskCheckBox;
    }
}
