namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    partial class BooleanValueEditorControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ComboBox _ComboBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._ComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // _ComboBox
            // 
            this._ComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox.FormattingEnabled = true;
            this._ComboBox.Location = new System.Drawing.Point(0, 0);
            this._ComboBox.Name = "_ComboBox";
            this._ComboBox.Size = new System.Drawing.Size(259, 21);
            this._ComboBox.TabIndex = 0;
            this._ComboBox.SelectedIndexChanged += new System.EventHandler(this._ComboBox_SelectedIndexChanged);
            // 
            // BooleanValueEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ComboBox);
            this.Name = "BooleanValueEditorControl";
            this.Size = new System.Drawing.Size(259, 21);
            this.ResumeLayout(false);
        }
    }
}
