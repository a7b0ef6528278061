namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	partial class ResultsPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ResultsPage ) );
			this._CheckBoxAdvancedSettings = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _CheckBoxAdvancedSettings
			// 
			resources.ApplyResources( this._CheckBoxAdvancedSettings, "_CheckBoxAdvancedSettings" );
			this._CheckBoxAdvancedSettings.Name = "_CheckBoxAdvancedSettings";
			this._CheckBoxAdvancedSettings.UseVisualStyleBackColor = true;
			// 
			// $this
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._CheckBoxAdvancedSettings );
			this.Finished = true;
			this.Name = "ResultsPage";
			this.PageLayout = Dravodor.FUIS.Wizard.PageLayout.Interior;
			this.Controls.SetChildIndex( this._CheckBoxAdvancedSettings, 0 );
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		private System.Windows.Forms.CheckBox _CheckBoxAdvancedSettings;
	}
}
