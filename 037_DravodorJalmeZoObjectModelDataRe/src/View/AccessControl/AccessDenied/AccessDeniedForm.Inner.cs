using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied
{
	public partial class AccessDeniedForm : Form
	{
		/// <summary>
		/// The _ButtonOK control
		/// </summary>
		private Button _ButtonOK;
		/// <summary>
		/// The _LabelMainMessage control
		/// </summary>
		private Label _LabelMainMessage;
		/// <summary>
		/// The _LinkLabel control
		/// </summary>
		private LinkLabel _LinkLabel;
		/// <summary>
		/// The _PictureBoxAccess control
		/// </summary>
		private PictureBox _PictureBoxAccess;
		/// <summary>
		/// _components field
		/// </summary>
		private IContainer components = null;
		/// <summary>
		/// The _Button_Copy control
		/// </summary>
		private Button _Button_Copy;
		/// <summary>
		/// Created with the components container, so Dispose below releases it together with that
		/// container.
		/// </summary>
		private ToolTip _ToolTip;

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// The button and labels are released through Controls by base.Dispose; components
			// holds only the tooltip.
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager( typeof( AccessDeniedForm ) );
			_ButtonOK = new System.Windows.Forms.Button();
			_LabelMainMessage = new System.Windows.Forms.Label();
			_LinkLabel = new System.Windows.Forms.LinkLabel();
			_PictureBoxAccess = new System.Windows.Forms.PictureBox();
			_Button_Copy = new System.Windows.Forms.Button();
			_ToolTip = new System.Windows.Forms.ToolTip( components );
			( (System.ComponentModel.ISupportInitialize)( _PictureBoxAccess ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _ButtonOK
			// 
			resources.ApplyResources( _ButtonOK, "_ButtonOK" );
			_ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			_ButtonOK.Name = "_ButtonOK";
			_ButtonOK.UseVisualStyleBackColor = true;
			// 
			// _LabelMainMessage
			// 
			resources.ApplyResources( _LabelMainMessage, "_LabelMainMessage" );
			_LabelMainMessage.Name = "_LabelMainMessage";
			// 
			// _LinkLabel
			// 
			resources.ApplyResources( _LinkLabel, "_LinkLabel" );
			_LinkLabel.Name = "_LinkLabel";
			_LinkLabel.TabStop = true;
			_LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this._LinkLabel_LinkClicked );
			// 
			// _PictureBoxAccess
			// 
			resources.ApplyResources( _PictureBoxAccess, "_PictureBoxAccess" );
			_PictureBoxAccess.Name = "_PictureBoxAccess";
			_PictureBoxAccess.TabStop = false;
			// 
			// _Button_Copy
			// 
			resources.ApplyResources( _Button_Copy, "_Button_Copy" );
			_Button_Copy.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.CopyHS;
			_Button_Copy.Name = "_Button_Copy";
			_ToolTip.SetToolTip( _Button_Copy, resources.GetString( "_Button_Copy.ToolTip" ) );
			_Button_Copy.UseVisualStyleBackColor = true;
			_Button_Copy.Click += new System.EventHandler( this._Button_Copy_Click );
			// 
			// AccessDeniedForm
			// 
			this.AcceptButton = _ButtonOK;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = _ButtonOK;
			this.Controls.Add( _Button_Copy );
			this.Controls.Add( _PictureBoxAccess );
			this.Controls.Add( _LinkLabel );
			this.Controls.Add( _LabelMainMessage );
			this.Controls.Add( _ButtonOK );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AccessDeniedForm";
			_ToolTip.SetToolTip( this, resources.GetString( "$this.ToolTip" ) );
			this.Load += new System.EventHandler( this.AccessDeniedForm_Load );
			( (System.ComponentModel.ISupportInitialize)( _PictureBoxAccess ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}
	}
}
