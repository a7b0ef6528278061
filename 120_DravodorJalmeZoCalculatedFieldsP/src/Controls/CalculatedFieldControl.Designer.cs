#region Using Directives

using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;

#endregion
namespace Dravodor.JalmeZo.CalculatedFields.Plugin.Controls
{
    partial class CalculatedFieldControl
    {
        #region Members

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculatedFieldControl));
            this._FormulaLabel = new System.Windows.Forms.Label();
            this._FormulaTextBox = new System.Windows.Forms.TextBox();
            this._FieldPanel = new System.Windows.Forms.Panel();
            this._FieldToolStrip = new System.Windows.Forms.ToolStrip();
            this._FiledToolStripDropDownButton = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton();
            this._PlusMinusLabel = new System.Windows.Forms.Label();
            this._PlustMinusInfoLabel = new System.Windows.Forms.Label();
            this._PowerLabel = new System.Windows.Forms.Label();
            this._PowerInfoLabel = new System.Windows.Forms.Label();
            this._BracketsLabel = new System.Windows.Forms.Label();
            this._BracketsInfoLabel = new System.Windows.Forms.Label();
            this._AbsLabel = new System.Windows.Forms.Label();
            this._AbsInfoLabel = new System.Windows.Forms.Label();
            this._RoundLabel = new System.Windows.Forms.Label();
            this._RoundInfoLabel = new System.Windows.Forms.Label();
            this._OperatorsGroupBox = new System.Windows.Forms.GroupBox();
            this._FunctionsGroupBox = new System.Windows.Forms.GroupBox();
            this._SummInfoLabel = new System.Windows.Forms.Label();
            this._SummLabel = new System.Windows.Forms.Label();
            this._ClearFormulaButton = new System.Windows.Forms.Button();
            this._FieldPanel.SuspendLayout();
            this._FieldToolStrip.SuspendLayout();
            this._OperatorsGroupBox.SuspendLayout();
            this._FunctionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _FormulaLabel
            // 
            resources.ApplyResources(this._FormulaLabel, "_FormulaLabel");
            this._FormulaLabel.Name = "_FormulaLabel";
            // 
            // _FormulaTextBox
            // 
            resources.ApplyResources(this._FormulaTextBox, "_FormulaTextBox");
            this._FormulaTextBox.Name = "_FormulaTextBox";
            // 
            // _FieldPanel
            // 
            resources.ApplyResources(this._FieldPanel, "_FieldPanel");
            this._FieldPanel.Controls.Add(this._FieldToolStrip);
            this._FieldPanel.Name = "_FieldPanel";
            // 
            // _FieldToolStrip
            // 
            resources.ApplyResources(this._FieldToolStrip, "_FieldToolStrip");
            this._FieldToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._FieldToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FiledToolStripDropDownButton});
            this._FieldToolStrip.Name = "_FieldToolStrip";
            this._FieldToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // _FiledToolStripDropDownButton
            // 
            this._FiledToolStripDropDownButton.AutoToolTip = false;
            this._FiledToolStripDropDownButton.BackColor = System.Drawing.SystemColors.Control;
            this._FiledToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._FiledToolStripDropDownButton.Name = "_FiledToolStripDropDownButton";
            resources.ApplyResources(this._FiledToolStripDropDownButton, "_FiledToolStripDropDownButton");
            this._FiledToolStripDropDownButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._FiledToolStripDropDownButton_DropDownItemClicked);
            // 
            // _PlusMinusLabel
            // 
            resources.ApplyResources(this._PlusMinusLabel, "_PlusMinusLabel");
            this._PlusMinusLabel.Name = "_PlusMinusLabel";
            // 
            // _PlustMinusInfoLabel
            // 
            resources.ApplyResources(this._PlustMinusInfoLabel, "_PlustMinusInfoLabel");
            this._PlustMinusInfoLabel.Name = "_PlustMinusInfoLabel";
            // 
            // _PowerLabel
            // 
            resources.ApplyResources(this._PowerLabel, "_PowerLabel");
            this._PowerLabel.Name = "_PowerLabel";
            // 
            // _PowerInfoLabel
            // 
            resources.ApplyResources(this._PowerInfoLabel, "_PowerInfoLabel");
            this._PowerInfoLabel.Name = "_PowerInfoLabel";
            // 
            // _BracketsLabel
            // 
            resources.ApplyResources(this._BracketsLabel, "_BracketsLabel");
            this._BracketsLabel.Name = "_BracketsLabel";
            // 
            // _BracketsInfoLabel
            // 
            resources.ApplyResources(this._BracketsInfoLabel, "_BracketsInfoLabel");
            this._BracketsInfoLabel.Name = "_BracketsInfoLabel";
            // 
            // _AbsLabel
            // 
            resources.ApplyResources(this._AbsLabel, "_AbsLabel");
            this._AbsLabel.Name = "_AbsLabel";
            // 
            // _AbsInfoLabel
            // 
            resources.ApplyResources(this._AbsInfoLabel, "_AbsInfoLabel");
            this._AbsInfoLabel.Name = "_AbsInfoLabel";
            // 
            // _RoundLabel
            // 
            resources.ApplyResources(this._RoundLabel, "_RoundLabel");
            this._RoundLabel.Name = "_RoundLabel";
            // 
            // _RoundInfoLabel
            // 
            resources.ApplyResources(this._RoundInfoLabel, "_RoundInfoLabel");
            this._RoundInfoLabel.Name = "_RoundInfoLabel";
            // 
            // _OperatorsGroupBox
            // 
            resources.ApplyResources(this._OperatorsGroupBox, "_OperatorsGroupBox");
            this._OperatorsGroupBox.Controls.Add(this._BracketsInfoLabel);
            this._OperatorsGroupBox.Controls.Add(this._PlusMinusLabel);
            this._OperatorsGroupBox.Controls.Add(this._PlustMinusInfoLabel);
            this._OperatorsGroupBox.Controls.Add(this._PowerLabel);
            this._OperatorsGroupBox.Controls.Add(this._PowerInfoLabel);
            this._OperatorsGroupBox.Controls.Add(this._BracketsLabel);
            this._OperatorsGroupBox.Name = "_OperatorsGroupBox";
            this._OperatorsGroupBox.TabStop = false;
            // 
            // _FunctionsGroupBox
            // 
            resources.ApplyResources(this._FunctionsGroupBox, "_FunctionsGroupBox");
            this._FunctionsGroupBox.Controls.Add(this._SummInfoLabel);
            this._FunctionsGroupBox.Controls.Add(this._SummLabel);
            this._FunctionsGroupBox.Controls.Add(this._RoundLabel);
            this._FunctionsGroupBox.Controls.Add(this._AbsLabel);
            this._FunctionsGroupBox.Controls.Add(this._RoundInfoLabel);
            this._FunctionsGroupBox.Controls.Add(this._AbsInfoLabel);
            this._FunctionsGroupBox.Name = "_FunctionsGroupBox";
            this._FunctionsGroupBox.TabStop = false;
            // 
            // _SummInfoLabel
            // 
            resources.ApplyResources(this._SummInfoLabel, "_SummInfoLabel");
            this._SummInfoLabel.Name = "_SummInfoLabel";
            // 
            // _SummLabel
            // 
            resources.ApplyResources(this._SummLabel, "_SummLabel");
            this._SummLabel.Name = "_SummLabel";
            // 
            // _ClearFormulaButton
            // 
            resources.ApplyResources(this._ClearFormulaButton, "_ClearFormulaButton");
            this._ClearFormulaButton.Name = "_ClearFormulaButton";
            this._ClearFormulaButton.UseVisualStyleBackColor = true;
            // 
            // CalculatedFieldControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ClearFormulaButton);
            this.Controls.Add(this._FunctionsGroupBox);
            this.Controls.Add(this._OperatorsGroupBox);
            this.Controls.Add(this._FieldPanel);
            this.Controls.Add(this._FormulaTextBox);
            this.Controls.Add(this._FormulaLabel);
            this.Name = "CalculatedFieldControl";
            this._FieldPanel.ResumeLayout(false);
            this._FieldPanel.PerformLayout();
            this._FieldToolStrip.ResumeLayout(false);
            this._FieldToolStrip.PerformLayout();
            this._OperatorsGroupBox.ResumeLayout(false);
            this._OperatorsGroupBox.PerformLayout();
            this._FunctionsGroupBox.ResumeLayout(false);
            this._FunctionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _FormulaLabel;
        private System.Windows.Forms.Panel _FieldPanel;
        private System.Windows.Forms.ToolStrip _FieldToolStrip;
        private ToolStripTreeDropDownButton _FiledToolStripDropDownButton;
        public System.Windows.Forms.TextBox _FormulaTextBox;
        private System.Windows.Forms.Label _PlusMinusLabel;
        private System.Windows.Forms.Label _PlustMinusInfoLabel;
        private System.Windows.Forms.Label _PowerLabel;
        private System.Windows.Forms.Label _PowerInfoLabel;
        private System.Windows.Forms.Label _BracketsLabel;
        private System.Windows.Forms.Label _BracketsInfoLabel;
        private System.Windows.Forms.Label _AbsLabel;
        private System.Windows.Forms.Label _AbsInfoLabel;
        private System.Windows.Forms.Label _RoundLabel;
        private System.Windows.Forms.Label _RoundInfoLabel;
        private System.Windows.Forms.GroupBox _OperatorsGroupBox;
        private System.Windows.Forms.GroupBox _FunctionsGroupBox;
        public System.Windows.Forms.Button _ClearFormulaButton;
        private System.Windows.Forms.Label _SummInfoLabel;
        private System.Windows.Forms.Label _SummLabel;
        #endregion Members
    }
}
