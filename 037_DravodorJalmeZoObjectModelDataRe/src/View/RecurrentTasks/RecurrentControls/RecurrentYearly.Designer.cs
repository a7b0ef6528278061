namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls {
    partial class RecurrentYearly {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentYearly));
            this._ComboBox_Month = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this._ComboBox_Day = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._Panel1 = new System.Windows.Forms.Panel();
            this._Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ComboBox_Month
            // 
            resources.ApplyResources(this._ComboBox_Month, "_ComboBox_Month");
            this._ComboBox_Month.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox_Month.FormattingEnabled = true;
            this._ComboBox_Month.Name = "_ComboBox_Month";
            this._ComboBox_Month.SelectedIndexChanged += new System.EventHandler(this._ComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _ComboBox_Day
            // 
            resources.ApplyResources(this._ComboBox_Day, "_ComboBox_Day");
            this._ComboBox_Day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox_Day.FormattingEnabled = true;
            this._ComboBox_Day.Name = "_ComboBox_Day";
            this._ComboBox_Day.SelectedIndexChanged += new System.EventHandler(this._ComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _Panel1
            // 
            this._Panel1.Controls.Add(this.label1);
            this._Panel1.Controls.Add(this._ComboBox_Month);
            this._Panel1.Controls.Add(this._ComboBox_Day);
            this._Panel1.Controls.Add(this.label2);
            resources.ApplyResources(this._Panel1, "_Panel1");
            this._Panel1.Name = "_Panel1";
            // 
            // RecurrentYearly
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Panel1);
            this.Name = "RecurrentYearly";
            this._Panel1.ResumeLayout(false);
            this._Panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox _ComboBox_Month;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _ComboBox_Day;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel _Panel1;
    }
}
