namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
  partial class AdditionalMailDomain
  {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.ErrorProvider errorProvider1;

    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AdditionalMailDomain ) );
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider( this.components );
      ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
      this.groupBox1.SuspendLayout();
      ( (System.ComponentModel.ISupportInitialize)( this.errorProvider1 ) ).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBox1
      // 
      resources.ApplyResources( this.pictureBox1, "pictureBox1" );
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // groupBox1
      // 
      resources.ApplyResources( this.groupBox1, "groupBox1" );
      this.groupBox1.Controls.Add( this.textBox1 );
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // textBox1
      // 
      resources.ApplyResources( this.textBox1, "textBox1" );
      this.textBox1.Name = "textBox1";
      this.textBox1.TextChanged += new System.EventHandler( this.textBox1_TextChanged );
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // AdditionalMailDomain
      // 
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this.groupBox1 );
      this.Controls.Add( this.pictureBox1 );
      this.Name = "AdditionalMailDomain";
      ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
      this.groupBox1.ResumeLayout( false );
      this.groupBox1.PerformLayout();
      ( (System.ComponentModel.ISupportInitialize)( this.errorProvider1 ) ).EndInit();
      this.ResumeLayout( false );
    }
  }
}
