namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    partial class NumericValueEditorControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.NumericUpDown _NumericUpDown;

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
            this._NumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // _NumericUpDown
            // 
            this._NumericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NumericUpDown.Location = new System.Drawing.Point(0, 0);
            this._NumericUpDown.Name = "_NumericUpDown";
            this._NumericUpDown.Size = new System.Drawing.Size(259, 20);
            this._NumericUpDown.TabIndex = 0;
            this._NumericUpDown.ValueChanged += new System.EventHandler(this._NumericUpDown_ValueChanged);
            // 
            // NumericValueEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._NumericUpDown);
            this.Name = "NumericValueEditorControl";
            ((System.ComponentModel.ISupportInitialize)(this._NumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
