/*
 * Builds the folder deployment wizard. The constructor lays out the form, applies the shared font,
 * stores the session, refuses non-administrators and then fixes the order of the six pages. Pages
 * reach the session through the Master reference, as OptionsPage does when it opens its folder
 * selectors.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Add.FolderDeployWizard.Pages;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Add.FolderDeployWizard
{
	/// <summary>
	/// Представляет Мастер развёртывания папок у пользователей
	/// </summary>
	internal class FolderDeployWizard : Master
	{
		private IContainer components;

		public FolderDeployWizard(IJalmeZoSession session)
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);

			Session = session ?? throw new ArgumentNullException(nameof(session));

			//проверяем, является ли текущий пользователь членом группы добавинистраторов
			if (!session.IsUserInGroups(Objects.AdministratorsGroupOID)[0])
			{
				// Thrown before SetSequence runs, so a non-administrator never gets a wizard with
				// pages. Only the first element of the returned array is checked, which matches
				// the single group passed in.
				throw new ApplicationException(Resources.GroupOfAdministrators);
			}

			SetSequence(

				new WelcomePage(),

				new OptionsPage(),

				new SelectActors(),

				new ConfirmationActors(),

				new ProgressPage(),

				new FinishPage()

				);
		}

		/// <summary>
		/// Сессия пользователя для доступа к базе данных JalmeZo
		/// </summary>
		public IJalmeZoSession Session
		{
			get;
			private set;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(FolderDeployWizard));
			this.WizardTop.SuspendLayout();
			((ISupportInitialize)(this.LogoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// FolderDeployWizard
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.Name = "FolderDeployWizard";
			this.WizardTop.ResumeLayout(false);
			((ISupportInitialize)(this.LogoPictureBox)).EndInit();
			this.LoadComponentSettings();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
