namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes.WizardReplacement.Pages
{
    partial class SelectUserPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectUserPage));
            this._User1Label = new System.Windows.Forms.Label();
            this._User2Label = new System.Windows.Forms.Label();
            this._User1 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._User2 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._ReplacementInTemplatesСheckBox = new System.Windows.Forms.CheckBox();
            this._ReplacementInExistCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _User1Label
            // 
            resources.ApplyResources(this._User1Label, "_User1Label");
            this._User1Label.Name = "_User1Label";
            // 
            // _User2Label
            // 
            resources.ApplyResources(this._User2Label, "_User2Label");
            this._User2Label.Name = "_User2Label";
            // 
            // _User1
            // 
            resources.ApplyResources(this._User1, "_User1");
            this._User1.Autocomplete = false;
            this._User1.DisableAutoselect = false;
            this._User1.DisplayAttributeTag = null;
            this._User1.FormManager = null;
            this._User1.Name = "_User1";
            this._User1.ObjectDescriptorsGetter = null;
            this._User1.ReadOnly = false;
            this._User1.RecursiveDictionaryQuery = false;
            this._User1.SelectButtonOnly = false;
            this._User1.SelectIfContentMatched = false;
            // 
            // _User2
            // 
            resources.ApplyResources(this._User2, "_User2");
            this._User2.Autocomplete = false;
            this._User2.DisableAutoselect = false;
            this._User2.DisplayAttributeTag = null;
            this._User2.FormManager = null;
            this._User2.Name = "_User2";
            this._User2.ObjectDescriptorsGetter = null;
            this._User2.ReadOnly = false;
            this._User2.RecursiveDictionaryQuery = false;
            this._User2.SelectButtonOnly = false;
            this._User2.SelectIfContentMatched = false;
            // 
            // _ReplacementInTemplatesСheckBox
            // 
            resources.ApplyResources(this._ReplacementInTemplatesСheckBox, "_ReplacementInTemplatesСheckBox");
            this._ReplacementInTemplatesСheckBox.Name = "_ReplacementInTemplatesСheckBox";
            this._ReplacementInTemplatesСheckBox.UseVisualStyleBackColor = true;
            // 
            // _ReplacementInExistCheckBox
            // 
            resources.ApplyResources(this._ReplacementInExistCheckBox, "_ReplacementInExistCheckBox");
            this._ReplacementInExistCheckBox.Name = "_ReplacementInExistCheckBox";
            this._ReplacementInExistCheckBox.UseVisualStyleBackColor = true;
            // 
            // SelectUserPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ReplacementInExistCheckBox);
            this.Controls.Add(this._ReplacementInTemplatesСheckBox);
            this.Controls.Add(this._User2);
            this.Controls.Add(this._User1);
            this.Controls.Add(this._User2Label);
            this.Controls.Add(this._User1Label);
            this.Name = "SelectUserPage";
            this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectUserPage_PageShown);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.SelectUserPage_ValidatePage);
            this.ValidatedPage += new System.EventHandler(this.SelectUserPage_ValidatedPage);
            this.Controls.SetChildIndex(this._User1Label, 0);
            this.Controls.SetChildIndex(this._User2Label, 0);
            this.Controls.SetChildIndex(this._User1, 0);
            this.Controls.SetChildIndex(this._User2, 0);
            this.Controls.SetChildIndex(this._ReplacementInTemplatesСheckBox, 0);
            this.Controls.SetChildIndex(this._ReplacementInExistCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _User1Label;
        private System.Windows.Forms.Label _User2Label;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _User1;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _User2;
        private System.Windows.Forms.CheckBox _ReplacementInTemplatesСheckBox;
        private System.Windows.Forms.CheckBox _ReplacementInExistCheckBox;
    }
}
