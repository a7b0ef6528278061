namespace Dravodor.JalmeZo.ChangeParentForObjects.Plugin
{
    partial class ChangeParentForObjectsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeParentForObjectsForm));
            this._ObjectsContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SetButton = new System.Windows.Forms.Button();
            this._AgreeCheckBox = new System.Windows.Forms.CheckBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._RemoveExplicitPermissionsCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _ObjectsContainerControl
            // 
            resources.ApplyResources(this._ObjectsContainerControl, "_ObjectsContainerControl");
            this._ObjectsContainerControl.IsHorizontalSplitterMoved = false;
            this._ObjectsContainerControl.IsVerticalSplitterMoved = false;
            this._ObjectsContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectsContainerControl.LinkedDocumentParentOID")));
            this._ObjectsContainerControl.Name = "_ObjectsContainerControl";
            this._ObjectsContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ObjectsContainerControl.SaveSettings = false;
            this._ObjectsContainerControl.ShowLinkedDocument = false;
            this._ObjectsContainerControl.ViewSite = null;
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _SetButton
            // 
            resources.ApplyResources(this._SetButton, "_SetButton");
            this._SetButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._SetButton.Image = global::Dravodor.JalmeZo.ChangeParentForObjects.Plugin.Resource.warning;
            this._SetButton.Name = "_SetButton";
            this._SetButton.UseVisualStyleBackColor = true;
            this._SetButton.Click += new System.EventHandler(this._SetButton_Click);
            // 
            // _AgreeCheckBox
            // 
            resources.ApplyResources(this._AgreeCheckBox, "_AgreeCheckBox");
            this._AgreeCheckBox.Name = "_AgreeCheckBox";
            this._AgreeCheckBox.UseVisualStyleBackColor = true;
            this._AgreeCheckBox.CheckedChanged += new System.EventHandler(this._AgreeCheckBox_CheckedChanged);
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.AutoEllipsis = true;
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _RemoveExplicitPermissionsCheckBox
            // 
            resources.ApplyResources(this._RemoveExplicitPermissionsCheckBox, "_RemoveExplicitPermissionsCheckBox");
            this._RemoveExplicitPermissionsCheckBox.Name = "_RemoveExplicitPermissionsCheckBox";
            this._RemoveExplicitPermissionsCheckBox.UseVisualStyleBackColor = true;
            // 
            // ChangeParentForObjectsForm
            // 
            this.AcceptButton = this._SetButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._RemoveExplicitPermissionsCheckBox);
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._ObjectsContainerControl);
            this.Controls.Add(this._AgreeCheckBox);
            this.Controls.Add(this._SetButton);
            this.Controls.Add(this._CancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeParentForObjectsForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectsContainerControl;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SetButton;
        private System.Windows.Forms.CheckBox _AgreeCheckBox;
        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.CheckBox _RemoveExplicitPermissionsCheckBox;
    }
}
