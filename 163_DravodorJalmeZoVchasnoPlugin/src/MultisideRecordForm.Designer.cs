namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    partial class MultisideRecordForm
    {
        /// <summary>
        /// Контейнер компонентов.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождение используемых ресурсов.
        /// </summary>
        /// <param name="disposing">Признак освобождения управляемых ресурсов.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultisideRecordForm));
            this._CorrespondentLabel = new System.Windows.Forms.Label();
            this._Correspondent = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._ParallelSignatureCheckBox = new System.Windows.Forms.CheckBox();
            this._OrderLabel = new System.Windows.Forms.Label();
            this._OrderTextBox = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._MainLabel = new System.Windows.Forms.Label();
            this._DescLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _CorrespondentLabel
            // 
            resources.ApplyResources(this._CorrespondentLabel, "_CorrespondentLabel");
            this._CorrespondentLabel.Name = "_CorrespondentLabel";
            // 
            // _Correspondent
            // 
            resources.ApplyResources(this._Correspondent, "_Correspondent");
            this._Correspondent.Autocomplete = false;
            this._Correspondent.DisableAutoselect = false;
            this._Correspondent.DisplayAttributeTag = null;
            this._Correspondent.FormManager = null;
            this._Correspondent.Name = "_Correspondent";
            this._Correspondent.ObjectDescriptorsGetter = null;
            this._Correspondent.ReadOnly = false;
            this._Correspondent.RecursiveDictionaryQuery = false;
            this._Correspondent.SelectButtonOnly = false;
            this._Correspondent.SelectIfContentMatched = false;
            // 
            // _ParallelSignatureCheckBox
            // 
            resources.ApplyResources(this._ParallelSignatureCheckBox, "_ParallelSignatureCheckBox");
            this._ParallelSignatureCheckBox.Name = "_ParallelSignatureCheckBox";
            this._ParallelSignatureCheckBox.UseVisualStyleBackColor = true;
            // 
            // _OrderLabel
            // 
            resources.ApplyResources(this._OrderLabel, "_OrderLabel");
            this._OrderLabel.Name = "_OrderLabel";
            // 
            // _OrderTextBox
            // 
            resources.ApplyResources(this._OrderTextBox, "_OrderTextBox");
            this._OrderTextBox.Name = "_OrderTextBox";
            this._OrderTextBox.ReadOnly = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _MainLabel
            // 
            resources.ApplyResources(this._MainLabel, "_MainLabel");
            this._MainLabel.Name = "_MainLabel";
            // 
            // _DescLabel
            // 
            resources.ApplyResources(this._DescLabel, "_DescLabel");
            this._DescLabel.Name = "_DescLabel";
            // 
            // MultisideRecordForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DescLabel);
            this.Controls.Add(this._MainLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._OrderTextBox);
            this.Controls.Add(this._OrderLabel);
            this.Controls.Add(this._ParallelSignatureCheckBox);
            this.Controls.Add(this._Correspondent);
            this.Controls.Add(this._CorrespondentLabel);
            this.Name = "MultisideRecordForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _CorrespondentLabel;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Correspondent;
        private System.Windows.Forms.CheckBox _ParallelSignatureCheckBox;
        private System.Windows.Forms.Label _OrderLabel;
        private System.Windows.Forms.TextBox _OrderTextBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _MainLabel;
        private System.Windows.Forms.Label _DescLabel;
    }
}
