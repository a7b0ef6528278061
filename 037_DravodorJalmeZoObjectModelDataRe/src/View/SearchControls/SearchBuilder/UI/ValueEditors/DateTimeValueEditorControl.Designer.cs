namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    partial class DateTimeValueEditorControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DateTimePicker _DateTimePicker;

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
            this._DateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // _DateTimePicker
            // 
            this._DateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DateTimePicker.Location = new System.Drawing.Point(0, 0);
            this._DateTimePicker.Name = "_DateTimePicker";
            this._DateTimePicker.Size = new System.Drawing.Size(259, 20);
            this._DateTimePicker.TabIndex = 0;
            this._DateTimePicker.ValueChanged += new System.EventHandler(this._DateTimePicker_ValueChanged);
            // 
            // DateTimeValueEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._DateTimePicker);
            this.Name = "DateTimeValueEditorControl";
            this.ResumeLayout(false);
        }
    }
}
