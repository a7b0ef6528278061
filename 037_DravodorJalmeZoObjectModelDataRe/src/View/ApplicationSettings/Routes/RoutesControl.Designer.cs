namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Routes
{
    partial class RoutesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutesControl));
            this._RoutesGroupBox = new System.Windows.Forms.GroupBox();
            this._NumberOfHiddenRoutesNumeric = new System.Windows.Forms.NumericUpDown();
            this._NumberOfRoutesNumeric = new System.Windows.Forms.NumericUpDown();
            this._NumberOfHiddenRoutesLabel = new System.Windows.Forms.Label();
            this._NumberOfRoutesLabel = new System.Windows.Forms.Label();
            this._RoutesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NumberOfHiddenRoutesNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._NumberOfRoutesNumeric)).BeginInit();
            this.SuspendLayout();
            // 
            // _RoutesGroupBox
            // 
            resources.ApplyResources(this._RoutesGroupBox, "_RoutesGroupBox");
            this._RoutesGroupBox.Controls.Add(this._NumberOfHiddenRoutesNumeric);
            this._RoutesGroupBox.Controls.Add(this._NumberOfRoutesNumeric);
            this._RoutesGroupBox.Controls.Add(this._NumberOfHiddenRoutesLabel);
            this._RoutesGroupBox.Controls.Add(this._NumberOfRoutesLabel);
            this._RoutesGroupBox.Name = "_RoutesGroupBox";
            this._RoutesGroupBox.TabStop = false;
            // 
            // _NumberOfHiddenRoutesNumeric
            // 
            resources.ApplyResources(this._NumberOfHiddenRoutesNumeric, "_NumberOfHiddenRoutesNumeric");
            this._NumberOfHiddenRoutesNumeric.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._NumberOfHiddenRoutesNumeric.Name = "_NumberOfHiddenRoutesNumeric";
            this._NumberOfHiddenRoutesNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // _NumberOfRoutesNumeric
            // 
            resources.ApplyResources(this._NumberOfRoutesNumeric, "_NumberOfRoutesNumeric");
            this._NumberOfRoutesNumeric.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._NumberOfRoutesNumeric.Name = "_NumberOfRoutesNumeric";
            this._NumberOfRoutesNumeric.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // _NumberOfHiddenRoutesLabel
            // 
            resources.ApplyResources(this._NumberOfHiddenRoutesLabel, "_NumberOfHiddenRoutesLabel");
            this._NumberOfHiddenRoutesLabel.Name = "_NumberOfHiddenRoutesLabel";
            // 
            // _NumberOfRoutesLabel
            // 
            resources.ApplyResources(this._NumberOfRoutesLabel, "_NumberOfRoutesLabel");
            this._NumberOfRoutesLabel.Name = "_NumberOfRoutesLabel";
            // 
            // RoutesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._RoutesGroupBox);
            this.Name = "RoutesControl";
            this._RoutesGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._NumberOfHiddenRoutesNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._NumberOfRoutesNumeric)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _RoutesGroupBox;
        private System.Windows.Forms.Label _NumberOfRoutesLabel;
        private System.Windows.Forms.NumericUpDown _NumberOfHiddenRoutesNumeric;
        private System.Windows.Forms.NumericUpDown _NumberOfRoutesNumeric;
        private System.Windows.Forms.Label _NumberOfHiddenRoutesLabel;
    }
}
