namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    partial class PriorityNumberEditorInplaceForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriorityNumberEditorInplaceForm));
            this._NumberLabel = new System.Windows.Forms.Label();
            this._NumberTextBox = new System.Windows.Forms.TextBox();
            this._UsedCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _NumberLabel
            // 
            resources.ApplyResources(this._NumberLabel, "_NumberLabel");
            this._NumberLabel.Name = "_NumberLabel";
            // 
            // _NumberTextBox
            // 
            resources.ApplyResources(this._NumberTextBox, "_NumberTextBox");
            this._NumberTextBox.Name = "_NumberTextBox";
            // 
            // _UsedCheckBox
            // 
            resources.ApplyResources(this._UsedCheckBox, "_UsedCheckBox");
            this._UsedCheckBox.Name = "_UsedCheckBox";
            this._UsedCheckBox.UseVisualStyleBackColor = true;
            // 
            // PriorityNumberEditorInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._UsedCheckBox);
            this.Controls.Add(this._NumberTextBox);
            this.Controls.Add(this._NumberLabel);
            this.Name = "PriorityNumberEditorInplaceForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _NumberLabel;
        private System.Windows.Forms.TextBox _NumberTextBox;
        private System.Windows.Forms.CheckBox _UsedCheckBox;
    }
}
