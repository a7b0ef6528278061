namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls {
    partial class RecurrentWeekly {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentWeekly));
            this._ComboBox_DayOfWeek = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._Panel1 = new System.Windows.Forms.Panel();
            this._Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ComboBox_DayOfWeek
            // 
            resources.ApplyResources(this._ComboBox_DayOfWeek, "_ComboBox_DayOfWeek");
            this._ComboBox_DayOfWeek.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox_DayOfWeek.FormattingEnabled = true;
            this._ComboBox_DayOfWeek.Name = "_ComboBox_DayOfWeek";
            this._ComboBox_DayOfWeek.SelectedIndexChanged += new System.EventHandler(this._ComboBox_DayOfWeek_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _Panel1
            // 
            this._Panel1.Controls.Add(this.label1);
            this._Panel1.Controls.Add(this._ComboBox_DayOfWeek);
            resources.ApplyResources(this._Panel1, "_Panel1");
            this._Panel1.Name = "_Panel1";
            // 
            // RecurrentWeekly
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Panel1);
            this.Name = "RecurrentWeekly";
            this._Panel1.ResumeLayout(false);
            this._Panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox _ComboBox_DayOfWeek;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel _Panel1;
    }
}
