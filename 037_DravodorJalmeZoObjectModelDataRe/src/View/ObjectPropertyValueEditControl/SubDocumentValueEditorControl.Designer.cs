namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl {
    partial class SubDocumentValueEditorControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this._TextBox = new System.Windows.Forms.TextBox();
            this._Button_Create = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _TextBox
            // 
            this._TextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._TextBox.Location = new System.Drawing.Point(0, 0);
            this._TextBox.Name = "_TextBox";
            this._TextBox.ReadOnly = true;
            this._TextBox.Size = new System.Drawing.Size(203, 20);
            this._TextBox.TabIndex = 0;
            this._TextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._TextBox_KeyDown);
            // 
            // _Button_Create
            // 
            this._Button_Create.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._Button_Create.Image = global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.Resources.image_CreateNew;
            this._Button_Create.Location = new System.Drawing.Point(204, -1);
            this._Button_Create.Name = "_Button_Create";
            this._Button_Create.Size = new System.Drawing.Size(25, 22);
            this._Button_Create.TabIndex = 1;
            this._Button_Create.UseVisualStyleBackColor = true;
            this._Button_Create.Click += new System.EventHandler(this._Button_Create_Click);
            // 
            // SubDocumentValueEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Button_Create);
            this.Controls.Add(this._TextBox);
            this.Name = "SubDocumentValueEditorControl";
            this.Size = new System.Drawing.Size(228, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }
        
        #endregion
        
        private System.Windows.Forms.TextBox _TextBox;
        private System.Windows.Forms.Button _Button_Create;
    }
}
