/*
 * A modal, read-only dialog that shows the description text of a signable-fields description
 * supplier. The supplier given to the constructor is stored and read once, in the Load handler,
 * which copies its Description into the read-only text box; a null supplier leaves the box empty.
 * The OK button is both the accept and the cancel button, so Enter, Escape and OK all close the
 * dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Creation;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
    public class Preview : Form
    {
		private IDigitalSignatureDescriptionSupplier _DescriptionSupplier;
		private PictureBox pictureBox1;
		private Button _Button_OK;
		private Label LabelMain;
		private Label _LabelDescription;
		private TextBox _TextBoxFields;

		private System.ComponentModel.IContainer components = null;
        
		public Preview( IDigitalSignatureDescriptionSupplier descriptionSupplier )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Storing the supplier after InitializeComponent is enough because it is first read in
			// Preview_Load, which runs only when the form is shown.
			_DescriptionSupplier = descriptionSupplier;
		}

		private void Preview_Load( object sender, EventArgs e )
		{
			if ( _DescriptionSupplier != null )
			{
				// The text is read once at load time, so later changes to the supplier's
				// Description are not reflected while the dialog stays open.
				_TextBoxFields.Text = _DescriptionSupplier.Description;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void 
			Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preview));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._Button_OK = new System.Windows.Forms.Button();
            this.LabelMain = new System.Windows.Forms.Label();
            this._LabelDescription = new System.Windows.Forms.Label();
            this._TextBoxFields = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _Button_OK
            // 
            resources.ApplyResources(this._Button_OK, "_Button_OK");
            this._Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._Button_OK.Name = "_Button_OK";
            this._Button_OK.UseVisualStyleBackColor = true;
            // 
            // LabelMain
            // 
            resources.ApplyResources(this.LabelMain, "LabelMain");
            this.LabelMain.Name = "LabelMain";
            // 
            // _LabelDescription
            // 
            resources.ApplyResources(this._LabelDescription, "_LabelDescription");
            this._LabelDescription.Name = "_LabelDescription";
            // 
            // _TextBoxFields
            // 
            resources.ApplyResources(this._TextBoxFields, "_TextBoxFields");
            this._TextBoxFields.Name = "_TextBoxFields";
            this._TextBoxFields.ReadOnly = true;
            // 
            // Preview
            // 
            this.AcceptButton = this._Button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._Button_OK;
            this.Controls.Add(this._TextBoxFields);
            this.Controls.Add(this._LabelDescription);
            this.Controls.Add(this.LabelMain);
            this.Controls.Add(this._Button_OK);
            this.Controls.Add(this.pictureBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Preview";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.Preview_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
