namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Internal
{
    partial class AskSendForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskSendForm));
            this._LabelAsk = new System.Windows.Forms.Label();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._LabelInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._CheckBoxDontShow = new System.Windows.Forms.CheckBox();
            this._CheckBoxDontStartRoute = new System.Windows.Forms.CheckBox();
            this._CheckBoxCreateRoute = new System.Windows.Forms.CheckBox();
            this._CheckBoxSendToAuthorForApproval = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelAsk
            // 
            resources.ApplyResources(this._LabelAsk, "_LabelAsk");
            this._LabelAsk.Name = "_LabelAsk";
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _LabelInfo
            // 
            resources.ApplyResources(this._LabelInfo, "_LabelInfo");
            this._LabelInfo.Name = "_LabelInfo";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _CheckBoxDontShow
            // 
            resources.ApplyResources(this._CheckBoxDontShow, "_CheckBoxDontShow");
            this._CheckBoxDontShow.Name = "_CheckBoxDontShow";
            this._CheckBoxDontShow.UseVisualStyleBackColor = true;
            // 
            // _CheckBoxDontStartRoute
            // 
            resources.ApplyResources(this._CheckBoxDontStartRoute, "_CheckBoxDontStartRoute");
            this._CheckBoxDontStartRoute.Name = "_CheckBoxDontStartRoute";
            this._CheckBoxDontStartRoute.UseVisualStyleBackColor = true;
            // 
            // _CheckBoxCreateRoute
            // 
            resources.ApplyResources(this._CheckBoxCreateRoute, "_CheckBoxCreateRoute");
            this._CheckBoxCreateRoute.Name = "_CheckBoxCreateRoute";
            this._CheckBoxCreateRoute.UseVisualStyleBackColor = true;
            this._CheckBoxCreateRoute.CheckedChanged += new System.EventHandler(this._CheckBoxCreateRoute_CheckedChanged);
            // 
            // _CheckBoxSendToAuthorForApproval
            // 
            resources.ApplyResources(this._CheckBoxSendToAuthorForApproval, "_CheckBoxSendToAuthorForApproval");
            this._CheckBoxSendToAuthorForApproval.Name = "_CheckBoxSendToAuthorForApproval";
            this._CheckBoxSendToAuthorForApproval.UseVisualStyleBackColor = true;
            // 
            // AskSendForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CheckBoxSendToAuthorForApproval);
            this.Controls.Add(this._CheckBoxCreateRoute);
            this.Controls.Add(this._CheckBoxDontStartRoute);
            this.Controls.Add(this._CheckBoxDontShow);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._LabelInfo);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this._LabelAsk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskSendForm";
            this.Load += new System.EventHandler(this.AskSendForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _LabelAsk;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Label _LabelInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox _CheckBoxDontShow;
        private System.Windows.Forms.CheckBox _CheckBoxDontStartRoute;
        private System.Windows.Forms.CheckBox _CheckBoxCreateRoute;
        private System.Windows.Forms.CheckBox _CheckBoxSendToAuthorForApproval;
    }
}
