using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    partial class ParentAttributeTreeViewForm {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _InfoLabel;
        private AttributeTreeViewControl2 _AttributeTreeViewControl2;
        private System.Windows.Forms.Button _Button_Close;
        private System.Windows.Forms.Button _Button_Insert;
        private ObjectReferenceValueEditorControl _ParentObjectReferenceValueEditorControl;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParentAttributeTreeViewForm));
            this._InfoLabel = new System.Windows.Forms.Label();
            this._Button_Close = new System.Windows.Forms.Button();
            this._Button_Insert = new System.Windows.Forms.Button();
            this._ParentObjectReferenceValueEditorControl = new ObjectReferenceValueEditorControl();
            this._AttributeTreeViewControl2 = new AttributeTreeViewControl2();
            this.SuspendLayout();
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _Button_Close
            // 
            resources.ApplyResources(this._Button_Close, "_Button_Close");
            this._Button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Button_Close.Name = "_Button_Close";
            this._Button_Close.UseVisualStyleBackColor = true;
            this._Button_Close.Click += new System.EventHandler(this._Button_Close_Click);
            // 
            // _Button_Insert
            // 
            resources.ApplyResources(this._Button_Insert, "_Button_Insert");
            this._Button_Insert.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._Button_Insert.Name = "_Button_Insert";
            this._Button_Insert.UseVisualStyleBackColor = true;
            this._Button_Insert.Click += new System.EventHandler(this._Button_Insert_Click);
            // 
            // _ParentObjectReferenceValueEditorControl
            // 
            resources.ApplyResources(this._ParentObjectReferenceValueEditorControl, "_ParentObjectReferenceValueEditorControl");
            this._ParentObjectReferenceValueEditorControl.DisableAutoselect = false;
            this._ParentObjectReferenceValueEditorControl.DisplayAttributeTag = null;
            this._ParentObjectReferenceValueEditorControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ParentObjectReferenceValueEditorControl.EnableSelectButton = false;
            this._ParentObjectReferenceValueEditorControl.FormManager = null;
            this._ParentObjectReferenceValueEditorControl.Name = "_ParentObjectReferenceValueEditorControl";
            this._ParentObjectReferenceValueEditorControl.ReadOnly = false;
            this._ParentObjectReferenceValueEditorControl.RecursiveDictionaryQuery = false;
            this._ParentObjectReferenceValueEditorControl.SelectButtonOnly = false;
            this._ParentObjectReferenceValueEditorControl.SelectIfContentMatched = false;
            // 
            // _AttributeTreeViewControl2
            // 
            resources.ApplyResources(this._AttributeTreeViewControl2, "_AttributeTreeViewControl2");
            this._AttributeTreeViewControl2.ChangeSelectionPath = false;
            this._AttributeTreeViewControl2.CheckBoxInsertAsListEnabled = false;
            this._AttributeTreeViewControl2.CheckBoxInsertAsTableEnabled = false;
            this._AttributeTreeViewControl2.CheckedNodes = new string[0];
            this._AttributeTreeViewControl2.ExpandedNodes = new string[0];
            this._AttributeTreeViewControl2.LoadAttributesFromInheritedCategories = true;
            this._AttributeTreeViewControl2.Name = "_AttributeTreeViewControl2";
            this._AttributeTreeViewControl2.SelectionPath = null;
            this._AttributeTreeViewControl2.Session = null;
            this._AttributeTreeViewControl2.ShowHiddenAttributes = false;
            // 
            // ParentAttributeTreeViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ParentObjectReferenceValueEditorControl);
            this.Controls.Add(this._Button_Insert);
            this.Controls.Add(this._Button_Close);
            this.Controls.Add(this._AttributeTreeViewControl2);
            this.Controls.Add(this._InfoLabel);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParentAttributeTreeViewForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
