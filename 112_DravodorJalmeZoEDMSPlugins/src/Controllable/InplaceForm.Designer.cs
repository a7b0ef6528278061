namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable
{
    partial class InplaceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InplaceForm));
            this._DateTimePlannedDateOfExecution = new System.Windows.Forms.DateTimePicker();
            this._DateTimeIntemediateDateOfExecution = new System.Windows.Forms.DateTimePicker();
            this._DateTimeActualDateOfExecution = new System.Windows.Forms.DateTimePicker();
            this._TextBoxMotionOfExecution = new System.Windows.Forms.TextBox();
            this._TextBoxGroundsForRemovalFromControl = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this._TextBoxInforamationAboutTransference = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this._PictureBox_Control = new System.Windows.Forms.PictureBox();
            this._ComboBox_StateOfExecution = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._SupervisisoryPerson = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._ComboBoxControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox_Control)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DateTimePlannedDateOfExecution
            // 
            resources.ApplyResources(this._DateTimePlannedDateOfExecution, "_DateTimePlannedDateOfExecution");
            this._DateTimePlannedDateOfExecution.Name = "_DateTimePlannedDateOfExecution";
            this._DateTimePlannedDateOfExecution.ShowCheckBox = true;
            // 
            // _DateTimeIntemediateDateOfExecution
            // 
            resources.ApplyResources(this._DateTimeIntemediateDateOfExecution, "_DateTimeIntemediateDateOfExecution");
            this._DateTimeIntemediateDateOfExecution.Name = "_DateTimeIntemediateDateOfExecution";
            this._DateTimeIntemediateDateOfExecution.ShowCheckBox = true;
            // 
            // _DateTimeActualDateOfExecution
            // 
            resources.ApplyResources(this._DateTimeActualDateOfExecution, "_DateTimeActualDateOfExecution");
            this._DateTimeActualDateOfExecution.Name = "_DateTimeActualDateOfExecution";
            this._DateTimeActualDateOfExecution.ShowCheckBox = true;
            // 
            // _TextBoxMotionOfExecution
            // 
            resources.ApplyResources(this._TextBoxMotionOfExecution, "_TextBoxMotionOfExecution");
            this._TextBoxMotionOfExecution.Name = "_TextBoxMotionOfExecution";
            // 
            // _TextBoxGroundsForRemovalFromControl
            // 
            resources.ApplyResources(this._TextBoxGroundsForRemovalFromControl, "_TextBoxGroundsForRemovalFromControl");
            this._TextBoxGroundsForRemovalFromControl.Name = "_TextBoxGroundsForRemovalFromControl";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label9, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._TextBoxInforamationAboutTransference, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._TextBoxMotionOfExecution, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._TextBoxGroundsForRemovalFromControl, 2, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // _TextBoxInforamationAboutTransference
            // 
            resources.ApplyResources(this._TextBoxInforamationAboutTransference, "_TextBoxInforamationAboutTransference");
            this._TextBoxInforamationAboutTransference.Name = "_TextBoxInforamationAboutTransference";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this._PictureBox_Control, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel4.MinimumSize = new System.Drawing.Size(0, 40);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // _PictureBox_Control
            // 
            resources.ApplyResources(this._PictureBox_Control, "_PictureBox_Control");
            this._PictureBox_Control.Name = "_PictureBox_Control";
            this._PictureBox_Control.TabStop = false;
            // 
            // _ComboBox_StateOfExecution
            // 
            resources.ApplyResources(this._ComboBox_StateOfExecution, "_ComboBox_StateOfExecution");
            this._ComboBox_StateOfExecution.BackColor = System.Drawing.SystemColors.Window;
            this._ComboBox_StateOfExecution.ContentsRestriction = null;
            this._ComboBox_StateOfExecution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox_StateOfExecution.EnableSelectButton = false;
            this._ComboBox_StateOfExecution.FormManager = null;
            this._ComboBox_StateOfExecution.MinimumSize = new System.Drawing.Size(0, 21);
            this._ComboBox_StateOfExecution.Name = "_ComboBox_StateOfExecution";
            this._ComboBox_StateOfExecution.ReadOnly = false;
            this._ComboBox_StateOfExecution.RecursiveDictionaryQuery = false;
            // 
            // _SupervisisoryPerson
            // 
            resources.ApplyResources(this._SupervisisoryPerson, "_SupervisisoryPerson");
            this._SupervisisoryPerson.BackColor = System.Drawing.SystemColors.Window;
            this._SupervisisoryPerson.ContentsRestriction = null;
            this._SupervisisoryPerson.FormManager = null;
            this._SupervisisoryPerson.MinimumSize = new System.Drawing.Size(0, 21);
            this._SupervisisoryPerson.Name = "_SupervisisoryPerson";
            this._SupervisisoryPerson.ReadOnly = false;
            this._SupervisisoryPerson.RecursiveDictionaryQuery = false;
            // 
            // _ComboBoxControl
            // 
            resources.ApplyResources(this._ComboBoxControl, "_ComboBoxControl");
            this._ComboBoxControl.BackColor = System.Drawing.SystemColors.Window;
            this._ComboBoxControl.ContentsRestriction = null;
            this._ComboBoxControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxControl.EnableSelectButton = false;
            this._ComboBoxControl.FormManager = null;
            this._ComboBoxControl.MinimumSize = new System.Drawing.Size(10, 22);
            this._ComboBoxControl.Name = "_ComboBoxControl";
            this._ComboBoxControl.ReadOnly = false;
            this._ComboBoxControl.RecursiveDictionaryQuery = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel7, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this._ComboBox_StateOfExecution, 3, 1);
            this.tableLayoutPanel5.Controls.Add(this._DateTimePlannedDateOfExecution, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.label6, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this._DateTimeIntemediateDateOfExecution, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this._DateTimeActualDateOfExecution, 1, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.label8, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this._SupervisisoryPerson, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this._ComboBoxControl, 1, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // InplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel3);
            this.MinimumSize = new System.Drawing.Size(586, 306);
            this.Name = "InplaceForm";
            this.Load += new System.EventHandler(this._InplaceForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox_Control)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DateTimePicker _DateTimePlannedDateOfExecution;
        private System.Windows.Forms.DateTimePicker _DateTimeIntemediateDateOfExecution;
        private System.Windows.Forms.DateTimePicker _DateTimeActualDateOfExecution;
        private System.Windows.Forms.TextBox _TextBoxMotionOfExecution;
        private System.Windows.Forms.TextBox _TextBoxGroundsForRemovalFromControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _SupervisisoryPerson;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.PictureBox _PictureBox_Control;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ComboBox_StateOfExecution;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ComboBoxControl;
        private System.Windows.Forms.TextBox _TextBoxInforamationAboutTransference;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
