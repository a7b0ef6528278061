/*
 * Lets the user pick export or import, then rebuilds the rest of the wizard's page sequence to
 * match. On page validation it stores the choice in the owning Wizard's ChoosedActionType and sets
 * the following pages. Export runs through files, flags, excluded scheme, confirmation, progress
 * and final pages, while import skips flags and excluded scheme. Page objects are created once and
 * reused, and the page also gives the confirmation step a line naming the chosen operation.
 */
using System;
using System.Windows.Forms;

using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    internal class ChooseActionPage : Page, IActionsConfirmationPageSupplier
    {
    	private ChooseFilesPage _ChooseFilesPage;
    	private SetExcludedSchemePage _SetExcludedSchemePage;
    	private SetFlagsPage _SetFlagsPage;    	
    	private ConfirmationPage _ConfirmationPage;
    	private ProgressPage _ProgressPage;
    	private FinalPage _FinalPage;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton _ImportRadioButton;
		private System.Windows.Forms.RadioButton _ExportRadioButton;
    	
        public ChooseActionPage()
        {
        	PageTitle = Resource.SelectOperations;
        	PageDescription = Resource.SelectOperationsDesc;        	
			InitializeComponent();
        }
        
		#region ChooseActionForm

		private void ChooseActionPage_ValidatedPage(object sender, EventArgs e) {
			if (_ExportRadioButton.Checked) {
				// Validating again with an unchanged choice returns early, leaving the sequence
				// and the existing later pages untouched.
				if ((Master as Wizard).ChoosedActionType == Wizard.ActionType.Export) {
					// performed action is not changed, existing sequence needn't be changed
					return;
				}

				(Master as Wizard).ChoosedActionType = Wizard.ActionType.Export;
				// All six pages are allocated even for import, where two of them are left out of
				// the sequence.
				_AllocateCommonPages();
				SetSequence(new Object[] { _ChooseFilesPage, _SetFlagsPage, _SetExcludedSchemePage,_ConfirmationPage, _ProgressPage, _FinalPage});
			} else {
				if ((Master as Wizard).ChoosedActionType == Wizard.ActionType.Import) {
					// performed action is not changed, existing sequence needn't be changed
					return;
				}
				
				(Master as Wizard).ChoosedActionType = Wizard.ActionType.Import;
				_AllocateCommonPages();
				SetSequence(new Object[] { _ChooseFilesPage, _ConfirmationPage, _ProgressPage, _FinalPage});
			}
		}

		#endregion

		#region allocate pages methods

		/// <summary>
		/// Each page is created only when its field is still null. A switch from export to import
		/// and back therefore reuses the same page objects.
		/// </summary>
		private void _AllocateCommonPages() {
			if (_ChooseFilesPage == null) {
				_ChooseFilesPage = new ChooseFilesPage();
			}

			if (_ConfirmationPage == null) {
				_ConfirmationPage = new ConfirmationPage();
			}

			if (_ProgressPage == null) {
				_ProgressPage = new ProgressPage();
			}

			if (_FinalPage == null) {
				_FinalPage = new FinalPage();
			}                	
			
			if (_SetFlagsPage == null) {
				_SetFlagsPage = new SetFlagsPage();
			}

			if (_SetExcludedSchemePage == null) {
				_SetExcludedSchemePage = new SetExcludedSchemePage();
			}
		}


		#endregion
		
		#region IActionConfirmationPageSupplier

		public string[] ActionConfirmationDescriptions {
			get {
				// Joins the resource label with the checked button's text. It returns null while
				// the type is still None, before this page has been validated.
				switch ((Master as Wizard).ChoosedActionType) {
					case Wizard.ActionType.Export:
						return new string[] { Resource.ExecutedOperation + " " + _ExportRadioButton.Text };
					case Wizard.ActionType.Import:
						return new string[] {Resource.ExecutedOperation + " " + _ImportRadioButton.Text };
					default:
						return null;				
				}
			}
		}
		
		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Export starts checked, so validating without touching the buttons chooses export.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseActionPage));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._ImportRadioButton = new System.Windows.Forms.RadioButton();
			this._ExportRadioButton = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _ImportRadioButton
			// 
			resources.ApplyResources(this._ImportRadioButton, "_ImportRadioButton");
			this._ImportRadioButton.Name = "_ImportRadioButton";
			this._ImportRadioButton.TabStop = true;
			this._ImportRadioButton.UseVisualStyleBackColor = true;
			// 
			// _ExportRadioButton
			// 
			resources.ApplyResources(this._ExportRadioButton, "_ExportRadioButton");
			this._ExportRadioButton.Checked = true;
			this._ExportRadioButton.Name = "_ExportRadioButton";
			this._ExportRadioButton.TabStop = true;
			this._ExportRadioButton.UseVisualStyleBackColor = true;
			// 
			// ChooseActionPage
			// 
			this.Controls.Add(this._ExportRadioButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._ImportRadioButton);
			this.Name = "ChooseActionPage";
			this.ValidatedPage += new System.EventHandler(this.ChooseActionPage_ValidatedPage);
			this.Controls.SetChildIndex(this._ImportRadioButton, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this._ExportRadioButton, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
