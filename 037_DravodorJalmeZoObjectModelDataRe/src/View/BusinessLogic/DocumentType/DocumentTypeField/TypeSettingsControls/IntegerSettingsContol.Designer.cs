namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    partial class IntegerSettingsContol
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

        private void InitializeComponent()
        {
            this._NumberOfDecimalPlacesComboBox = new System.Windows.Forms.ComboBox();
            this._NumberOfDecimalPlacesLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _NumberOfDecimalPlacesComboBox
            // 
            this._NumberOfDecimalPlacesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._NumberOfDecimalPlacesComboBox.FormattingEnabled = true;
            this._NumberOfDecimalPlacesComboBox.Location = new System.Drawing.Point(141, 27);
            this._NumberOfDecimalPlacesComboBox.Name = "_NumberOfDecimalPlacesComboBox";
            this._NumberOfDecimalPlacesComboBox.Size = new System.Drawing.Size(167, 21);
            this._NumberOfDecimalPlacesComboBox.TabIndex = 10;
            // 
            // _NumberOfDecimalPlacesLabel
            // 
            this._NumberOfDecimalPlacesLabel.AutoSize = true;
            this._NumberOfDecimalPlacesLabel.Location = new System.Drawing.Point(3, 30);
            this._NumberOfDecimalPlacesLabel.Name = "_NumberOfDecimalPlacesLabel";
            this._NumberOfDecimalPlacesLabel.Size = new System.Drawing.Size(132, 13);
            this._NumberOfDecimalPlacesLabel.TabIndex = 11;
            this._NumberOfDecimalPlacesLabel.Text = "Number of decimal places:";
            // 
            // IntegerSettingsContol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NumberOfDecimalPlacesLabel);
            this.Controls.Add(this._NumberOfDecimalPlacesComboBox);
            this.Name = "IntegerSettingsContol";
            this.Size = new System.Drawing.Size(486, 51);
            this.Controls.SetChildIndex(this._NumberOfDecimalPlacesComboBox, 0);
            this.Controls.SetChildIndex(this._NumberOfDecimalPlacesLabel, 0);
            this.Controls.SetChildIndex(this._RequiredFieldCheckBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox _NumberOfDecimalPlacesComboBox;
        private System.Windows.Forms.Label _NumberOfDecimalPlacesLabel;
    }
}
