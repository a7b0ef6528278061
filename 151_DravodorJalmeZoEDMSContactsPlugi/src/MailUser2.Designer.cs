namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
	// DO NOT CHANGE IN DESIGNER!!!
	partial class MailUser2
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Company; // Контрагент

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailUser2));
            this._Company = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.SuspendLayout();
            // 
            // _Company
            // 
            this._Company.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._Company.Autocomplete = false;
            this._Company.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_Company.ButtonImageEdit")));
            this._Company.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_Company.ButtonImageOpen")));
            this._Company.ContentsRestriction = null;
            this._Company.DisableAutoselect = false;
            this._Company.DisplayAttributeTag = null;
            this._Company.FormManager = null;
            this._Company.Location = new System.Drawing.Point(90, 22);
            this._Company.Margin = new System.Windows.Forms.Padding(0);
            this._Company.MinimumSize = new System.Drawing.Size(0, 21);
            this._Company.Name = "_Company";
            this._Company.ReadOnly = false;
            this._Company.RecursiveDictionaryQuery = false;
            this._Company.SelectButtonOnly = false;
            this._Company.SelectIfContentMatched = false;
            this._Company.Size = new System.Drawing.Size(194, 20);
            this._Company.TabIndex = 1;
            // 
            // MailUser2
            // 
            resources.ApplyResources(this, "this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.groupBox4.Controls.Add(this._Company);
            this.Name = "MailUser2";
            this.ResumeLayout(false);

		}

		#endregion

    }
}
