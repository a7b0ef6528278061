namespace Dravodor.FUIS.ErrorUI
{
    partial class ExceptionForm
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionForm));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._PanelButtons = new System.Windows.Forms.Panel();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._Button_Copy = new System.Windows.Forms.Button();
            this._ButtonMoreInfo = new System.Windows.Forms.Button();
            this._LabelMessageText = new System.Windows.Forms.Label();
            this._TextBoxMoreInfo = new System.Windows.Forms.TextBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this._PanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._PictureBox);
            this._SplitContainer.Panel1.Controls.Add(this._LabelMessageText);
            this._SplitContainer.Panel1.Controls.Add(this._PanelButtons);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._TextBoxMoreInfo);
            this._SplitContainer.TabStop = false;
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _PanelButtons
            // 
            resources.ApplyResources(this._PanelButtons, "_PanelButtons");
            this._PanelButtons.Controls.Add(this._ButtonOK);
            this._PanelButtons.Controls.Add(this._Button_Copy);
            this._PanelButtons.Controls.Add(this._ButtonMoreInfo);
            this._PanelButtons.Name = "_PanelButtons";
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _Button_Copy
            // 
            this._Button_Copy.Image = global::Dravodor.FUIS.Properties.Resources.CopyHS;
            resources.ApplyResources(this._Button_Copy, "_Button_Copy");
            this._Button_Copy.Name = "_Button_Copy";
            this._ToolTip.SetToolTip(this._Button_Copy, resources.GetString("_Button_Copy.ToolTip"));
            this._Button_Copy.UseVisualStyleBackColor = true;
            this._Button_Copy.Click += new System.EventHandler(this._Button_Copy_Click);
            // 
            // _ButtonMoreInfo
            // 
            resources.ApplyResources(this._ButtonMoreInfo, "_ButtonMoreInfo");
            this._ButtonMoreInfo.Name = "_ButtonMoreInfo";
            this._ToolTip.SetToolTip(this._ButtonMoreInfo, resources.GetString("_ButtonMoreInfo.ToolTip"));
            this._ButtonMoreInfo.UseVisualStyleBackColor = true;
            this._ButtonMoreInfo.Click += new System.EventHandler(this._ButtonMoreInfo_Click);
            // 
            // _LabelMessageText
            // 
            resources.ApplyResources(this._LabelMessageText, "_LabelMessageText");
            this._LabelMessageText.Name = "_LabelMessageText";
            // 
            // _TextBoxMoreInfo
            // 
            resources.ApplyResources(this._TextBoxMoreInfo, "_TextBoxMoreInfo");
            this._TextBoxMoreInfo.Name = "_TextBoxMoreInfo";
            this._TextBoxMoreInfo.ReadOnly = true;
            // 
            // ExceptionForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel2.ResumeLayout(false);
            this._SplitContainer.Panel2.PerformLayout();
            this._SplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this._PanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button _ButtonMoreInfo;
        private System.Windows.Forms.Label _LabelMessageText;
        private System.Windows.Forms.TextBox _TextBoxMoreInfo;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.SplitContainer _SplitContainer;
        private System.Windows.Forms.Button _Button_Copy;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.Panel _PanelButtons;
    }
}
