/*
 * A placeholder user control whose only content is an information label. ShowInformation either
 * shows that label on a window-colored background or hides it on a control-colored one.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.EmptyForm
{
	/// <summary>
	/// Kept out of the designer toolbox and property browsing.
	/// </summary>
	[Browsable(false)]
	[ToolboxItem(false)]
	public class EmptyControl : System.Windows.Forms.UserControl
	{
		private bool _ShowInformation;
		public EmptyControl(bool showLoadingCaption)
			:base()
		{
			// The label must exist before ShowInformation is set, because the setter reaches it
			// through _RefreshControl.
			this.InitializeComponent();
			this.ShowInformation = showLoadingCaption;
		}

		public bool ShowInformation
		{
			get
			{
				return _ShowInformation;
			}
			set
			{
				_ShowInformation = value;
				_RefreshControl();
			}
		}

		/// <summary>
		/// Each call sets both the background color and the label visibility from the current flag,
		/// so it can safely be rerun at any time.
		/// </summary>
		void _RefreshControl()
		{
			if (this.ShowInformation)
			{
				this.BackColor = System.Drawing.SystemColors.Window;
				_InformationLabel.Visible = true;
			}
			else
			{
				this.BackColor = System.Drawing.SystemColors.Control;
				_InformationLabel.Visible = false;
			}
		}



		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _InformationLabel;
			/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmptyControl));
			this._InformationLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _InformationLabel
			// 
			resources.ApplyResources(this._InformationLabel, "_InformationLabel");
			this._InformationLabel.Name = "_InformationLabel";
			// 
			// EmptyControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this._InformationLabel);
			this.DoubleBuffered = true;
			this.Name = "EmptyControl";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
