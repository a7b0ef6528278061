namespace Dravodor.JalmeZo.EDMS.Plugins.Triggers
{
    partial class SelectEmployeeForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectEmployeeForm));
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._EmployeesControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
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
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resource.ImageSendDocumentToSEV;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _EmployeesControl
            // 
            resources.ApplyResources(this._EmployeesControl, "_EmployeesControl");
            this._EmployeesControl.ContentsRestriction = null;
            this._EmployeesControl.DisplayAttributeTag = null;
            this._EmployeesControl.Name = "_EmployeesControl";
            this._EmployeesControl.ReadOnly = false;
            this._EmployeesControl.RecursiveDictionaryQuery = false;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // SelectEmployeeForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._EmployeesControl);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectEmployeeForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectEmployeeForm_FormClosing);
            this.Load += new System.EventHandler(this.SelectEmployeeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceMultiValueEditorControl _EmployeesControl;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
