namespace BrimeTro.Plugin
{
    partial class LibraryManagementForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LibraryManagementForm";
            this.Size = new System.Drawing.Size( 463, 197 );
            this.ResumeLayout( false );
        }
    }
}
