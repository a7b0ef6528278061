namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA
{
    partial class SetNewDueDateForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetNewDueDateForm));
            this._DateTimePickerDueDate = new System.Windows.Forms.DateTimePicker();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _DateTimePickerDueDate
            // 
            resources.ApplyResources(this._DateTimePickerDueDate, "_DateTimePickerDueDate");
            this._DateTimePickerDueDate.Name = "_DateTimePickerDueDate";
            this._DateTimePickerDueDate.ValueChanged += new System.EventHandler(this._DateTimePickerDueDate_ValueChanged);
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // SetNewDueDateForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._DateTimePickerDueDate);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetNewDueDateForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetNewDueDateForm_FormClosing);
            this.Load += new System.EventHandler(this.SetNewDueDateForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DateTimePicker _DateTimePickerDueDate;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
