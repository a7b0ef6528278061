namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    partial class ListBuilderForm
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListBuilderForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._AttributeTreeViewControl2 = new AttributeTreeViewControl2();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._HideFieldNamesCheckBox = new System.Windows.Forms.CheckBox();
            this._EditButton = new System.Windows.Forms.Button();
            this._AttributesList = new System.Windows.Forms.ListView();
            this._DownButton = new System.Windows.Forms.Button();
            this._UpButton = new System.Windows.Forms.Button();
            this._Button_Cancel = new System.Windows.Forms.Button();
            this._Button_OK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this._AttributeTreeViewControl2);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            // 
            // _AttributeTreeViewControl2
            // 
            resources.ApplyResources(this._AttributeTreeViewControl2, "_AttributeTreeViewControl2");
            this._AttributeTreeViewControl2.ChangeSelectionPath = false;
            this._AttributeTreeViewControl2.CheckBoxInsertAsListEnabled = true;
            this._AttributeTreeViewControl2.CheckBoxInsertAsTableEnabled = true;
            this._AttributeTreeViewControl2.CheckedNodes = new string[0];
            this._AttributeTreeViewControl2.ExpandedNodes = new string[0];
            this._AttributeTreeViewControl2.LoadAttributesFromInheritedCategories = true;
            this._AttributeTreeViewControl2.Name = "_AttributeTreeViewControl2";
            this._AttributeTreeViewControl2.SelectionPath = null;
            this._AttributeTreeViewControl2.Session = null;
            this._AttributeTreeViewControl2.ShowHiddenAttributes = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._HideFieldNamesCheckBox);
            this.groupBox1.Controls.Add(this._EditButton);
            this.groupBox1.Controls.Add(this._AttributesList);
            this.groupBox1.Controls.Add(this._DownButton);
            this.groupBox1.Controls.Add(this._UpButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _HideFieldNamesCheckBox
            // 
            resources.ApplyResources(this._HideFieldNamesCheckBox, "_HideFieldNamesCheckBox");
            this._HideFieldNamesCheckBox.Name = "_HideFieldNamesCheckBox";
            this._HideFieldNamesCheckBox.UseVisualStyleBackColor = true;
            // 
            // _EditButton
            // 
            resources.ApplyResources(this._EditButton, "_EditButton");
            this._EditButton.Name = "_EditButton";
            this._EditButton.UseVisualStyleBackColor = true;
            this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
            // 
            // _AttributesList
            // 
            resources.ApplyResources(this._AttributesList, "_AttributesList");
            this._AttributesList.HideSelection = false;
            this._AttributesList.LabelEdit = true;
            this._AttributesList.MultiSelect = false;
            this._AttributesList.Name = "_AttributesList";
            this._AttributesList.UseCompatibleStateImageBehavior = false;
            this._AttributesList.View = System.Windows.Forms.View.List;
            this._AttributesList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this._AttributesList_AfterLabelEdit);
            this._AttributesList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this._AttributesList_MouseDoubleClick);
            // 
            // _DownButton
            // 
            resources.ApplyResources(this._DownButton, "_DownButton");
            this._DownButton.Name = "_DownButton";
            this._DownButton.UseVisualStyleBackColor = true;
            this._DownButton.Click += new System.EventHandler(this._DownButton_Click);
            // 
            // _UpButton
            // 
            resources.ApplyResources(this._UpButton, "_UpButton");
            this._UpButton.Name = "_UpButton";
            this._UpButton.UseVisualStyleBackColor = true;
            this._UpButton.Click += new System.EventHandler(this._UpButton_Click);
            // 
            // _Button_Cancel
            // 
            resources.ApplyResources(this._Button_Cancel, "_Button_Cancel");
            this._Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Button_Cancel.Name = "_Button_Cancel";
            this._Button_Cancel.UseVisualStyleBackColor = true;
            this._Button_Cancel.Click += new System.EventHandler(this._Button_Cancel_Click);
            // 
            // _Button_OK
            // 
            resources.ApplyResources(this._Button_OK, "_Button_OK");
            this._Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._Button_OK.Name = "_Button_OK";
            this._Button_OK.UseVisualStyleBackColor = true;
            this._Button_OK.Click += new System.EventHandler(this._Button_OK_Click);
            // 
            // ListBuilderForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._Button_Cancel);
            this.Controls.Add(this._Button_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListBuilderForm";
            this.TopMost = true;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _Button_Cancel;
        private System.Windows.Forms.Button _Button_OK;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AttributeTreeViewControl2 _AttributeTreeViewControl2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button _DownButton;
        private System.Windows.Forms.Button _UpButton;
        private System.Windows.Forms.ListView _AttributesList;
        private System.Windows.Forms.Button _EditButton;
        private System.Windows.Forms.CheckBox _HideFieldNamesCheckBox;
    }
}
