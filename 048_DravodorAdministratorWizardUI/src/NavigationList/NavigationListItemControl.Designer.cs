using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.AdministratorWizard.UI.NavigationList
{
    partial class NavigationListItemControl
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
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LinkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            this._PictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._PictureBox.Location = new System.Drawing.Point(3, 3);
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.Size = new System.Drawing.Size(48, 48);
            this._PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._PictureBox.TabIndex = 9;
            this._PictureBox.TabStop = false;
            // 
            // _LinkLabel
            // 
            this._LinkLabel.AutoSize = true;
            this._LinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this._LinkLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._LinkLabel.Location = new System.Drawing.Point(68, 22);
            this._LinkLabel.Name = "_LinkLabel";
            this._LinkLabel.Size = new System.Drawing.Size(48, 20);
            this._LinkLabel.TabIndex = 10;
            this._LinkLabel.TabStop = true;
            this._LinkLabel.Text = "Label";
            // 
            // NavigationListItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._LinkLabel);
            this.Name = "NavigationListItemControl";
            this.Size = new System.Drawing.Size(290, 55);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private PictureBox _PictureBox;
        private LinkLabel _LinkLabel;
    }
}
