namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
    partial class TypeChoiceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TypeChoiceForm));
            this._InfoLabel = new System.Windows.Forms.Label();
            this._DefaultType_ComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _DefaultType_ComboBox
            // 
            resources.ApplyResources(this._DefaultType_ComboBox, "_DefaultType_ComboBox");
            this._DefaultType_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DefaultType_ComboBox.FormattingEnabled = true;
            this._DefaultType_ComboBox.Name = "_DefaultType_ComboBox";
            this._DefaultType_ComboBox.DropDown += new System.EventHandler(this._DefaultType_ComboBox_DropDown);
            this._DefaultType_ComboBox.SelectedIndexChanged += new System.EventHandler(this._DefaultType_ComboBox_SelectedIndexChanged);
            // 
            // TypeChoiceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DefaultType_ComboBox);
            this.Controls.Add(this._InfoLabel);
            this.MinimumSize = new System.Drawing.Size(400, 233);
            this.Name = "TypeChoiceForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.ComboBox _DefaultType_ComboBox;
    }
}
