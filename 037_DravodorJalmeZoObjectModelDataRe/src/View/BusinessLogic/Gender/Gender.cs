/*
 * A property control for editing one string value. The constructor gives its base the property
 * name "Display name" and the group box and label texts from Resource. It reports a fixed unique
 * form name.
 */
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Gender
{
	public class Gender : ObjectModel.DataRepresentation.View.StringEditingPropertiesControl
	{
		public const string UniqueName = "{6553D334-81FA-4898-96A7-5C25314523AA}";

		private System.ComponentModel.IContainer components = null;

		public Gender():
			base("Display name", Resource.GroupBoxText, Resource.LableText)
		{
			InitializeComponent();
		}

		#region Window Form Designer generated code

		#region Activation

		[
		System.ComponentModel.Browsable(false),
		System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)
		]
		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		[
		System.ComponentModel.Browsable(false),
		System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)
		]
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// Runs after the base activation, so the text box is set up only once the base has
			// finished its own activation steps.
			_InitTextBox();
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is released only on an explicit dispose (disposing true),
			// while the base is disposed in both cases.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Gender
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "Gender";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
