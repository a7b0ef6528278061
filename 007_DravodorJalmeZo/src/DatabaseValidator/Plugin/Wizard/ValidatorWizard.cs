/*
 * This wizard form hosts the validator pages. It keeps the selection context and the full
 * validator list passed at construction, plus the subset that the pages select. The page sequence
 * starts with only SelectValidatorsPage, and later pages extend it themselves. Context and Session
 * are marshalled to the form's thread when they are read from another thread, as
 * ActionsPage.Perform can do.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Resources;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

using Dravodor.FUIS.Wizard;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Context = Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionContext;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.Wizard
{
	using DatabaseValidator.Plugin.Wizard.Pages;
	
	internal class ValidatorWizard : Dravodor.FUIS.Wizard.Master
	{

		private Context _Context;
		private IValidator[] _Validators;
		private IValidator[] _SelectedValidators;

		
		public IValidator[] Validators
		{
			get
			{
				return _Validators;
			}			
		}

		
		public Context Context
		{	
			get
			{
				// On the form's thread, the repeated read takes the direct branch, so the call
				// does not recurse further.
				if(InvokeRequired)return SynchronizeInvoker.Invoke<Context>(this, delegate{return this.Context;});
				return _Context;
			}			
		}

		public IJalmeZoSession Session
		{
            get
            {
                if (InvokeRequired) return SynchronizeInvoker.Invoke<IJalmeZoSession>(this, delegate { return this.Session; });
                // Expects the first context item's Object to implement ISessionHolder; otherwise
                // the cast throws.
                return ((ISessionHolder)Context[0].Object).Session;
            }
		}

		public IValidator[] SelectedValidators
		{
			get
			{
				return _SelectedValidators;
			}
			set
			{
				_SelectedValidators = value;
			}
		}

		private bool _ShowWarnings = true;
		public bool ShowWarnings
		{
			get
			{
				return _ShowWarnings;
			}
			set
			{
				_ShowWarnings = value;
			}
		}

		public ValidatorWizard(Context context, params IValidator[] validators)
		{			
			_Context = context;
			_Validators = validators;
			
			InitializeComponent();
			
			FontApplier.ApplyFont(this);
			SetSequence(new SelectValidatorsPage());
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidatorWizard));
			this.WizardTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// WizardTop
			// 
			resources.ApplyResources(this.WizardTop, "WizardTop");
			// 
			// LogoPictureBox
			// 
			resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
			// 
			// BottomPanel
			// 
			resources.ApplyResources(this.BottomPanel, "BottomPanel");
			// 
			// ValidatorWizard
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "ValidatorWizard";
			this.ShowInTaskbar = false;
			this.WizardTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
			((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
			this.ResumeLayout(false);
		}
	}
}
