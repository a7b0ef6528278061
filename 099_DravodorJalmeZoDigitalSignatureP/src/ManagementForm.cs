/*
 * Shows a single check box in a properties panel that edits the boolean attribute tagged
 * CopyDigitalSignatureOfFilesWhenCopyingDocument on the current object. ActivateRoutine loads the
 * stored value and only then subscribes to CheckedChanged. Each toggle then passes the tag, the
 * baseline value and the current value to ProcessValueChanged. SaveCompleted moves the baseline to
 * the value just saved, and Shutdown removes the handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
	[Browsable( false )]
	[ToolboxItem( false )]
	public class ManagementForm : JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl
	{
		private IContainer components;
		private CheckBox _CopyDSCopyDocСheckBox;
		/// <summary>
		/// Baseline passed to ProcessValueChanged: the value loaded in ActivateRoutine, then the
		/// value at the last save. It stays false if the attribute did not exist.
		/// </summary>
		private bool _CopyDSCopyDocInitValue;
		
		public ManagementForm() : base()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}
		
		/// <summary>
		/// Same string that ManagementFormInfo reports, which links this control to its descriptor.
		/// </summary>
		protected override string FormUniqueName
		{
			get
			{
				return ManagementFormInfo.UniqueName;
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			IObjectPropertyHolder ojbectPropertyHolder = ObjectHolder[
				JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Attributes.CopyDigitalSignatureOfFilesWhenCopyingDocument.Tag ];

			if( ojbectPropertyHolder != null && ojbectPropertyHolder.Exists )
			{
				// Set before subscribing, so loading the stored value is not reported as a user
				// change. When the attribute is missing, the check box keeps its designer state.
				_CopyDSCopyDocInitValue = _CopyDSCopyDocСheckBox.Checked = ojbectPropertyHolder.BoolValue;
			}

			_CopyDSCopyDocСheckBox.CheckedChanged += new EventHandler( _CopyDSCopyDocСheckBox_CheckedChanged );

		}

		private void _CopyDSCopyDocСheckBox_CheckedChanged( object sender, EventArgs e )
		{
			ProcessValueChanged( Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Library.Attributes.CopyDigitalSignatureOfFilesWhenCopyingDocument.Tag,
				_CopyDSCopyDocInitValue, _CopyDSCopyDocСheckBox.Checked);
		}

			
		public override void SaveCompleted()
		{
			base.SaveCompleted();
			_CopyDSCopyDocInitValue = _CopyDSCopyDocСheckBox.Checked;
		}

		public override void Shutdown()
		{
			base.Shutdown ();
			// A new delegate for the same instance method removes the one added in
			// ActivateRoutine, because delegates compare equal by target and method.
			_CopyDSCopyDocСheckBox.CheckedChanged -= new EventHandler( _CopyDSCopyDocСheckBox_CheckedChanged );
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform (actionUniqueName);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
			this._CopyDSCopyDocСheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _CopyDSCopyDocСheckBox
			// 
			resources.ApplyResources(this._CopyDSCopyDocСheckBox, "_CopyDSCopyDocСheckBox");
			this._CopyDSCopyDocСheckBox.Name = "_CopyDSCopyDocСheckBox";
			this._CopyDSCopyDocСheckBox.UseVisualStyleBackColor = true;
			// 
			// ManagementForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._CopyDSCopyDocСheckBox);
			this.Name = "ManagementForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
