namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    partial class ColorHighlightingControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorHighlightingControl));
			this._ColorGroupBox = new System.Windows.Forms.GroupBox();
			this._LabelDays = new System.Windows.Forms.Label();
			this._NumericUpDownDays = new System.Windows.Forms.NumericUpDown();
			this._CheckBoxDueDateApproachColoring = new System.Windows.Forms.CheckBox();
			this._ColorLinkLabel = new System.Windows.Forms.LinkLabel();
			this._ColorCheckBox = new System.Windows.Forms.CheckBox();
			this._ColorPictureBox = new System.Windows.Forms.PictureBox();
			this._ColorGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ColorPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _ColorGroupBox
			// 
			resources.ApplyResources(this._ColorGroupBox, "_ColorGroupBox");
			this._ColorGroupBox.Controls.Add(this._LabelDays);
			this._ColorGroupBox.Controls.Add(this._NumericUpDownDays);
			this._ColorGroupBox.Controls.Add(this._CheckBoxDueDateApproachColoring);
			this._ColorGroupBox.Controls.Add(this._ColorLinkLabel);
			this._ColorGroupBox.Controls.Add(this._ColorCheckBox);
			this._ColorGroupBox.Controls.Add(this._ColorPictureBox);
			this._ColorGroupBox.Name = "_ColorGroupBox";
			this._ColorGroupBox.TabStop = false;
			// 
			// _LabelDays
			// 
			resources.ApplyResources(this._LabelDays, "_LabelDays");
			this._LabelDays.Name = "_LabelDays";
			// 
			// _NumericUpDownDays
			// 
			resources.ApplyResources(this._NumericUpDownDays, "_NumericUpDownDays");
			this._NumericUpDownDays.Name = "_NumericUpDownDays";
			// 
			// _CheckBoxDueDateApproachColoring
			// 
			resources.ApplyResources(this._CheckBoxDueDateApproachColoring, "_CheckBoxDueDateApproachColoring");
			this._CheckBoxDueDateApproachColoring.Name = "_CheckBoxDueDateApproachColoring";
			this._CheckBoxDueDateApproachColoring.UseVisualStyleBackColor = true;
			// 
			// _ColorLinkLabel
			// 
			resources.ApplyResources(this._ColorLinkLabel, "_ColorLinkLabel");
			this._ColorLinkLabel.Name = "_ColorLinkLabel";
			this._ColorLinkLabel.TabStop = true;
			// 
			// _ColorCheckBox
			// 
			resources.ApplyResources(this._ColorCheckBox, "_ColorCheckBox");
			this._ColorCheckBox.Name = "_ColorCheckBox";
			this._ColorCheckBox.UseVisualStyleBackColor = true;
			// 
			// _ColorPictureBox
			// 
			resources.ApplyResources(this._ColorPictureBox, "_ColorPictureBox");
			this._ColorPictureBox.Name = "_ColorPictureBox";
			this._ColorPictureBox.TabStop = false;
			// 
			// ColorHighlightingControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ColorGroupBox);
			this.Name = "ColorHighlightingControl";
			this._ColorGroupBox.ResumeLayout(false);
			this._ColorGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._NumericUpDownDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ColorPictureBox)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _ColorGroupBox;
        private System.Windows.Forms.PictureBox _ColorPictureBox;
        private System.Windows.Forms.CheckBox _ColorCheckBox;
        private System.Windows.Forms.LinkLabel _ColorLinkLabel;
        private System.Windows.Forms.CheckBox _CheckBoxDueDateApproachColoring;
        private System.Windows.Forms.Label _LabelDays;
        private System.Windows.Forms.NumericUpDown _NumericUpDownDays;
    }
}
