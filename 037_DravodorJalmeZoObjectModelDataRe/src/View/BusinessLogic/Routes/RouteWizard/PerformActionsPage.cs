using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard
{
	/// <summary>
	/// Displays wizard page with described actions executed in the route wizard
	/// </summary>
	public partial class PerformActionsPage : Dravodor.FUIS.Wizard.Page, Dravodor.FUIS.ActionProgress.INotificatable
	{
		#region Fields
		/// <summary>
		/// Reference to the parent RouteWizard
		/// </summary>
		private RouteWizard _RouteWizard;
		#endregion
		/// <summary>
		/// Creates the page for the given RouteWizard
		/// </summary>
		public PerformActionsPage(RouteWizard routeWizard)
		{
			_RouteWizard = routeWizard;
			InitializeComponent();
		}

		#region Wizard execution
		/// <summary>
		/// Start wizard execution
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPageShown(Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
			base.OnPageShown(e);
			// All navigation is locked while actions run, so the user cannot leave halfway
			// through.
			this._RouteWizard.CancelEnabled = this._RouteWizard.NextEnabled = this._RouteWizard.BackEnabled = false;
			try
			{
				this._RouteWizard.PerformActions(this);//perform all actions related to the wizard
			}
			catch (Exception ex)
			{
				//error page
				this.SetSequence(new ActionsErrorPage(ActionsPage.State.Error, ex));
				//go to new error page
				this.Master.MoveNext();
				return;
			}
			//when without exception finish wizard
			this.ParentForm.DialogResult = DialogResult.OK;
		}
		#endregion

		#region INotificatable: the page's own label and progress bar show the progress

		string Dravodor.FUIS.ActionProgress.INotificatable.Description
		{
			get { return this.ActionDescriptionLabel.Text; }
			set { this.ActionDescriptionLabel.Text = value; }
		}

		double Dravodor.FUIS.ActionProgress.INotificatable.Progress
		{
			get { return this.ProgressBar.Value; }
			set { this.ProgressBar.Value = (int)Math.Max(this.ProgressBar.Minimum, Math.Min(this.ProgressBar.Maximum, value)); }
		}

		bool Dravodor.FUIS.ActionProgress.INotificatable.CanEstimate
		{
			get { return this.ProgressBar.Style != ProgressBarStyle.Marquee; }
			set { this.ProgressBar.Style = value ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee; }
		}

		bool Dravodor.FUIS.ActionProgress.INotificatable.CanCancel
		{
			get { return false; }
			set { }
		}

		#endregion
	}
}
