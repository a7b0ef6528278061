/*
 * Runs each validator the user picked, one after another, against the wizard's session. While
 * doing so it sets the progress caption to the current validator's name and moves the bar. It then
 * collects the validators' own result pages, followed by a closing ResultPage, as the next page
 * sequence. The transaction methods are empty, so Perform does all of the work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;

using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin.Wizard.Pages
{
	
	internal class ActionsPage : Dravodor.FUIS.Wizard.Blocks.ActionsPage, IAction
	{

		private ValidatorWizard _Wizard;
		
		public string Description
		{
			get
			{
				return Resources.WIZARD_CHECKING;
			}
		}
		
		public void BeginTransaction()
		{			
		}

		
		public void Perform(INotificatable actionProgressNotificatable)
		{
			_Wizard = this.Master as ValidatorWizard;

			IValidator[] validators = _Wizard.SelectedValidators;
			bool[] validationResult = new bool[validators.Length];

			List<Page> resultPages = new List<Page>();

			// With three validators, integer division gives steps of 33, 33 and 34, which add up
			// to exactly 100.
			for (int  i = 0; i < validators.Length; i++)
			{
				actionProgressNotificatable.Description = String.Format(Resources.WIZARD_CHECKING_DESC, validators[i].Name);
				validators[i].Validate(_Wizard.Session);
				validationResult[i] = validators[i].Result;
				// Each step adds the difference between cumulative shares, so the bar ends at 100.
				actionProgressNotificatable.Progress += (i + 1) * 100 / validators.Length - i * 100 / validators.Length;

				if (validators[i].ResultPage != null)
					resultPages.Add(validators[i].ResultPage);
			}

			resultPages.Add(new Pages.ResultPage());

			// From another thread, the new sequence is set on the page's own thread through
			// SynchronizeInvoker.
			if (this.InvokeRequired)
			{
				SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(delegate
								{
									var pages = resultPages.ToArray();
									SetSequence(pages);
								}));
			}
		}
		
		public void CommitTransaction()
		{
		}

		
		public void RollbackTransaction()
		{
		}						

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ActionsPage
			// 
			this.Name = "ActionsPage";
			this.Size = new System.Drawing.Size(507, 337);
			this.ResumeLayout(false);						
		}
	}
}
