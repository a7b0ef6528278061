namespace Dravodor.JalmeZo.Messaging.Plugin
{
    partial class BodyControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BodyControl));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this._ToolStripTextFormat = new System.Windows.Forms.ToolStrip();
            this.toolStripOpenButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSaveButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSaveAsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripCutButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripCopyButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripPasteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripUndoButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripRedoButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripFontsComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripFontSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripBackColorSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.selectColorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripFontColorSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.selectColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBoldButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripItalicButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripUnderlineButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripTextAlignLeftButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextAlignCenterButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextAlignRightButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripListButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripAddImageButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMailFormatComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();

            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this._ToolStripTextFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this._ToolStripTextFormat);
            // 
            // toolStrip2
            // 
            this._ToolStripTextFormat.AllowItemReorder = true;
            resources.ApplyResources(this._ToolStripTextFormat, "toolStrip2");
            this._ToolStripTextFormat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripOpenButton,
            this.toolStripSaveButton,
            this.toolStripSaveAsButton,
            this.toolStripSeparator1,
            this.toolStripCutButton,
            this.toolStripCopyButton,
            this.toolStripPasteButton,
            this.toolStripSeparator2,
            this.toolStripUndoButton,
            this.toolStripRedoButton,
            this.toolStripSeparator3,
            this.toolStripFontsComboBox,
            this.toolStripFontSizeComboBox,
            this.toolStripBackColorSplitButton,
            this.toolStripFontColorSplitButton,
            this.toolStripSeparator4,
            this.toolStripBoldButton,
            this.toolStripItalicButton,
            this.toolStripUnderlineButton,
            this.toolStripSeparator5,
            this.toolStripTextAlignLeftButton,
            this.toolStripTextAlignCenterButton,
            this.toolStripTextAlignRightButton,
            this.toolStripSeparator6,
            this.toolStripListButton,
            this.toolStripAddImageButton,
            this.toolStripSeparator7,
            this.toolStripMailFormatComboBox,
            this.toolStripSeparator8});
            this._ToolStripTextFormat.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._ToolStripTextFormat.Name = "toolStrip2";
            this._ToolStripTextFormat.Stretch = true;
            // 
            // toolStripOpenButton
            // 
            this.toolStripOpenButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripOpenButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionOpen_Image;
            resources.ApplyResources(this.toolStripOpenButton, "toolStripOpenButton");
            this.toolStripOpenButton.Name = "toolStripOpenButton";
            this.toolStripOpenButton.Click += new System.EventHandler(this.toolStripOpenButton_Click);
            // 
            // toolStripSaveButton
            // 
            this.toolStripSaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSaveButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionSave_Image;
            resources.ApplyResources(this.toolStripSaveButton, "toolStripSaveButton");
            this.toolStripSaveButton.Name = "toolStripSaveButton";
            this.toolStripSaveButton.Click += new System.EventHandler(this.toolStripSaveButton_Click);
            // 
            // toolStripSaveAsButton
            // 
            this.toolStripSaveAsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSaveAsButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionSaveAs_Image;
            resources.ApplyResources(this.toolStripSaveAsButton, "toolStripSaveAsButton");
            this.toolStripSaveAsButton.Name = "toolStripSaveAsButton";
            this.toolStripSaveAsButton.Click += new System.EventHandler(this.toolStripSaveAsButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripCutButton
            // 
            this.toolStripCutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCutButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionCut_Image;
            resources.ApplyResources(this.toolStripCutButton, "toolStripCutButton");
            this.toolStripCutButton.Name = "toolStripCutButton";
            this.toolStripCutButton.Click += new System.EventHandler(this.toolStripCutButton_Click);
            // 
            // toolStripCopyButton
            // 
            this.toolStripCopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCopyButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionCopy_Image;
            resources.ApplyResources(this.toolStripCopyButton, "toolStripCopyButton");
            this.toolStripCopyButton.Name = "toolStripCopyButton";
            this.toolStripCopyButton.Click += new System.EventHandler(this.toolStripCopyButton_Click);
            // 
            // toolStripPasteButton
            // 
            this.toolStripPasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPasteButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionPaste_Image;
            resources.ApplyResources(this.toolStripPasteButton, "toolStripPasteButton");
            this.toolStripPasteButton.Name = "toolStripPasteButton";
            this.toolStripPasteButton.Click += new System.EventHandler(this.toolStripPasteButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripUndoButton
            // 
            this.toolStripUndoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripUndoButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionUndo_Image;
            resources.ApplyResources(this.toolStripUndoButton, "toolStripUndoButton");
            this.toolStripUndoButton.Name = "toolStripUndoButton";
            this.toolStripUndoButton.Click += new System.EventHandler(this.toolStripUndoButton_Click);
            // 
            // toolStripRedoButton
            // 
            this.toolStripRedoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripRedoButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionRedo_Image;
            resources.ApplyResources(this.toolStripRedoButton, "toolStripRedoButton");
            this.toolStripRedoButton.Name = "toolStripRedoButton";
            this.toolStripRedoButton.Click += new System.EventHandler(this.toolStripRedoButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripFontsComboBox
            // 
            this.toolStripFontsComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.toolStripFontsComboBox.AutoToolTip = true;
            this.toolStripFontsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.toolStripFontsComboBox, "toolStripFontsComboBox");
            this.toolStripFontsComboBox.Name = "toolStripFontsComboBox";
            this.toolStripFontsComboBox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripFontsComboBox.SelectedIndexChanged += new System.EventHandler(this.toolStripFontsComboBox_SelectedIndexChanged);
            // 
            // toolStripFontSizeComboBox
            // 
            this.toolStripFontSizeComboBox.Name = "toolStripFontSizeComboBox";
            resources.ApplyResources(this.toolStripFontSizeComboBox, "toolStripFontSizeComboBox");
            this.toolStripFontSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.toolStripFontSizeComboBox_SelectedIndexChanged);
            // 
            // toolStripBackColorSplitButton
            // 
            this.toolStripBackColorSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBackColorSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectColorToolStripMenuItem1});
            this.toolStripBackColorSplitButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionBackColor_Image;
            resources.ApplyResources(this.toolStripBackColorSplitButton, "toolStripBackColorSplitButton");
            this.toolStripBackColorSplitButton.Name = "toolStripBackColorSplitButton";
            this.toolStripBackColorSplitButton.ButtonClick += new System.EventHandler(this.toolStripBackColorSplitButton_ButtonClick);
            // 
            // selectColorToolStripMenuItem1
            // 
            this.selectColorToolStripMenuItem1.Name = "selectColorToolStripMenuItem1";
            resources.ApplyResources(this.selectColorToolStripMenuItem1, "selectColorToolStripMenuItem1");
            this.selectColorToolStripMenuItem1.Click += new System.EventHandler(this.selectColorToolStripMenuItem1_Click);
            // 
            // toolStripFontColorSplitButton
            // 
            this.toolStripFontColorSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFontColorSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectColorToolStripMenuItem});
            this.toolStripFontColorSplitButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionFontColor_Image;
            resources.ApplyResources(this.toolStripFontColorSplitButton, "toolStripFontColorSplitButton");
            this.toolStripFontColorSplitButton.Name = "toolStripFontColorSplitButton";
            this.toolStripFontColorSplitButton.ButtonClick += new System.EventHandler(this.toolStripFontColorSplitButton_ButtonClick);
            // 
            // selectColorToolStripMenuItem
            // 
            this.selectColorToolStripMenuItem.Name = "selectColorToolStripMenuItem";
            resources.ApplyResources(this.selectColorToolStripMenuItem, "selectColorToolStripMenuItem");
            this.selectColorToolStripMenuItem.Click += new System.EventHandler(this.selectColorToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripBoldButton
            // 
            this.toolStripBoldButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBoldButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextBold_Image;
            resources.ApplyResources(this.toolStripBoldButton, "toolStripBoldButton");
            this.toolStripBoldButton.Name = "toolStripBoldButton";
            this.toolStripBoldButton.Click += new System.EventHandler(this.toolStripBoldButton_Click);
            // 
            // toolStripItalicButton
            // 
            this.toolStripItalicButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripItalicButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextItalics_Image;
            resources.ApplyResources(this.toolStripItalicButton, "toolStripItalicButton");
            this.toolStripItalicButton.Name = "toolStripItalicButton";
            this.toolStripItalicButton.Click += new System.EventHandler(this.toolStripItalicButton_Click);
            // 
            // toolStripUnderlineButton
            // 
            this.toolStripUnderlineButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripUnderlineButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextUnderlined_Image;
            resources.ApplyResources(this.toolStripUnderlineButton, "toolStripUnderlineButton");
            this.toolStripUnderlineButton.Name = "toolStripUnderlineButton";
            this.toolStripUnderlineButton.Click += new System.EventHandler(this.toolStripUnderlineButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // toolStripTextAlignLeftButton
            // 
            this.toolStripTextAlignLeftButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripTextAlignLeftButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextAlignLeft_Image;
            resources.ApplyResources(this.toolStripTextAlignLeftButton, "toolStripTextAlignLeftButton");
            this.toolStripTextAlignLeftButton.Name = "toolStripTextAlignLeftButton";
            this.toolStripTextAlignLeftButton.Click += new System.EventHandler(this.toolStripTextAlignLeftButton_Click);
            // 
            // toolStripTextAlignCenterButton
            // 
            this.toolStripTextAlignCenterButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripTextAlignCenterButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextAlignCenter_Image;
            resources.ApplyResources(this.toolStripTextAlignCenterButton, "toolStripTextAlignCenterButton");
            this.toolStripTextAlignCenterButton.Name = "toolStripTextAlignCenterButton";
            this.toolStripTextAlignCenterButton.Click += new System.EventHandler(this.toolStripTextAlignCenterButton_Click);
            // 
            // toolStripTextAlignRightButton
            // 
            this.toolStripTextAlignRightButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripTextAlignRightButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextAlignRight_Image;
            resources.ApplyResources(this.toolStripTextAlignRightButton, "toolStripTextAlignRightButton");
            this.toolStripTextAlignRightButton.Name = "toolStripTextAlignRightButton";
            this.toolStripTextAlignRightButton.Click += new System.EventHandler(this.toolStripTextAlignRightButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripListButton
            // 
            this.toolStripListButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripListButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionTextListBullets_Image;
            resources.ApplyResources(this.toolStripListButton, "toolStripListButton");
            this.toolStripListButton.Name = "toolStripListButton";
            this.toolStripListButton.Click += new System.EventHandler(this.toolStripListButton_Click);
            // 
            // toolStripAddImageButton
            // 
            this.toolStripAddImageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripAddImageButton.Image = global::Dravodor.JalmeZo.Messaging.Plugin.Resource.ActionAddImage_Image;
            resources.ApplyResources(this.toolStripAddImageButton, "toolStripAddImageButton");
            this.toolStripAddImageButton.Name = "toolStripAddImageButton";
            this.toolStripAddImageButton.Click += new System.EventHandler(this.toolStripAddImageButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripMailFormatComboBox
            // 
            this.toolStripMailFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripMailFormatComboBox.Items.AddRange(new object[] {
            resources.GetString("toolStripMailFormatComboBox.Items"),
            resources.GetString("toolStripMailFormatComboBox.Items1")});
            this.toolStripMailFormatComboBox.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.toolStripMailFormatComboBox.MergeIndex = 1;
            this.toolStripMailFormatComboBox.Name = "toolStripMailFormatComboBox";
            resources.ApplyResources(this.toolStripMailFormatComboBox, "toolStripMailFormatComboBox");
            this.toolStripMailFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.toolStripMailFormatComboBox_SelectedIndexChanged);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // BodyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "BodyControl";

            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this._ToolStripTextFormat.ResumeLayout(false);
            this._ToolStripTextFormat.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion		
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip _ToolStripTextFormat;
        private System.Windows.Forms.ToolStripButton toolStripOpenButton;
        private System.Windows.Forms.ToolStripButton toolStripSaveButton;
        private System.Windows.Forms.ToolStripButton toolStripSaveAsButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripCutButton;
        private System.Windows.Forms.ToolStripButton toolStripCopyButton;
        private System.Windows.Forms.ToolStripButton toolStripPasteButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripUndoButton;
        private System.Windows.Forms.ToolStripButton toolStripRedoButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripComboBox toolStripFontsComboBox;
        private System.Windows.Forms.ToolStripComboBox toolStripFontSizeComboBox;
        private System.Windows.Forms.ToolStripSplitButton toolStripBackColorSplitButton;
        private System.Windows.Forms.ToolStripMenuItem selectColorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSplitButton toolStripFontColorSplitButton;
        private System.Windows.Forms.ToolStripMenuItem selectColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripBoldButton;
        private System.Windows.Forms.ToolStripButton toolStripItalicButton;
        private System.Windows.Forms.ToolStripButton toolStripUnderlineButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripTextAlignLeftButton;
        private System.Windows.Forms.ToolStripButton toolStripTextAlignCenterButton;
        private System.Windows.Forms.ToolStripButton toolStripTextAlignRightButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripListButton;
        private System.Windows.Forms.ToolStripButton toolStripAddImageButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripComboBox toolStripMailFormatComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
   }
}
