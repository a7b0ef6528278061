namespace Dravodor.JalmeZo.CalculatedFields.Plugin.Controls
{
    partial class NotSupportCalculatedFieldControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotSupportCalculatedFieldControl));
            this._InfoPictureBox = new System.Windows.Forms.PictureBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _InfoPictureBox
            // 
            this._InfoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_InfoPictureBox.Image")));
            this._InfoPictureBox.Location = new System.Drawing.Point(3, 3);
            this._InfoPictureBox.Name = "_InfoPictureBox";
            this._InfoPictureBox.Size = new System.Drawing.Size(48, 48);
            this._InfoPictureBox.TabIndex = 0;
            this._InfoPictureBox.TabStop = false;
            // 
            // _InfoLabel
            // 
            this._InfoLabel.AutoSize = true;
            this._InfoLabel.Location = new System.Drawing.Point(57, 21);
            this._InfoLabel.Name = "_InfoLabel";
            this._InfoLabel.Size = new System.Drawing.Size(0, 13);
            this._InfoLabel.TabIndex = 1;
            // 
            // NotSupportDefaultFieldControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._InfoPictureBox);
            this.Name = "NotSupportDefaultFieldControl";
            this.Size = new System.Drawing.Size(435, 58);
            ((System.ComponentModel.ISupportInitialize)(this._InfoPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox _InfoPictureBox;
        private System.Windows.Forms.Label _InfoLabel;
        #endregion Members
    }
}
