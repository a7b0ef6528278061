using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	partial class QuestionFilePreviewControl
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Exposed as-is through QuestionLabel. The constructor may replace its Font according to
		/// the text-size setting.
		/// </summary>
		private System.Windows.Forms.LinkLabel _QuestionLinkLabel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Stays null unless a component needing the container is added. The label is released
			// through Controls by base.Dispose.
			if ( disposing && ( components != null ) ) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( QuestionFilePreviewControl ) );
			this._QuestionLinkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// _QuestionLinkLabel
			// 
			resources.ApplyResources( this._QuestionLinkLabel, "_QuestionLinkLabel" );
			this._QuestionLinkLabel.Name = "_QuestionLinkLabel";
			this._QuestionLinkLabel.TabStop = true;
			// 
			// QuestionFilePreviewControl
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._QuestionLinkLabel );
			this.Name = "QuestionFilePreviewControl";
			this.ResumeLayout( false );

		}

		#endregion

	}
}
