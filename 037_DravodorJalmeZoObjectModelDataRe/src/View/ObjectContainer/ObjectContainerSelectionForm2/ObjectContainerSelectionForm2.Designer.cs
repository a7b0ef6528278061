namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerSelectionForm2
{
    partial class ObjectContainerSelectionForm2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectContainerSelectionForm2));
            this._ObjectsTreeViewControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
            this._TreeViewVisibilitySplitter = new Dravodor.FUIS.SplitterWithButton.SplitterWithButton();
            this._ButtonsPanel = new System.Windows.Forms.Panel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ObjectsTreeViewControl
            // 
            this._ObjectsTreeViewControl.AllowDrop = true;
            resources.ApplyResources(this._ObjectsTreeViewControl, "_ObjectsTreeViewControl");
            this._ObjectsTreeViewControl.DragNDropEnabled = false;
            this._ObjectsTreeViewControl.MinimumSize = new System.Drawing.Size(119, 0);
            this._ObjectsTreeViewControl.Name = "_ObjectsTreeViewControl";
            this._ObjectsTreeViewControl.AfterSelect += new System.EventHandler(this._ObjectsTreeViewControl_AfterSelect);
            this._ObjectsTreeViewControl.BeforeSelect += new System.ComponentModel.CancelEventHandler(this._ObjectsTreeViewControl_BeforeSelect);
            // 
            // _TreeViewVisibilitySplitter
            // 
            this._TreeViewVisibilitySplitter.Collapsed = false;
            this._TreeViewVisibilitySplitter.Cursor = System.Windows.Forms.Cursors.VSplit;
            resources.ApplyResources(this._TreeViewVisibilitySplitter, "_TreeViewVisibilitySplitter");
            this._TreeViewVisibilitySplitter.Name = "_TreeViewVisibilitySplitter";
            this._TreeViewVisibilitySplitter.TabStop = false;
            this._TreeViewVisibilitySplitter.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // _ButtonsPanel
            // 
            this._ButtonsPanel.Controls.Add(this._CancelButton);
            this._ButtonsPanel.Controls.Add(this._OKButton);
            resources.ApplyResources(this._ButtonsPanel, "_ButtonsPanel");
            this._ButtonsPanel.Name = "_ButtonsPanel";
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // ObjectContainerSelectionForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ButtonsPanel);
            this.Controls.Add(this._TreeViewVisibilitySplitter);
            this.Controls.Add(this._ObjectsTreeViewControl);
            this.MinimumSize = new System.Drawing.Size(530, 240);
            this.Name = "ObjectContainerSelectionForm2";
            this._ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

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

        protected Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl _ObjectsTreeViewControl;
        protected Dravodor.FUIS.SplitterWithButton.SplitterWithButton _TreeViewVisibilitySplitter;
        protected System.Windows.Forms.Panel _ButtonsPanel;
        protected System.Windows.Forms.Button _OKButton;
        protected System.Windows.Forms.Button _CancelButton;
    }
}
