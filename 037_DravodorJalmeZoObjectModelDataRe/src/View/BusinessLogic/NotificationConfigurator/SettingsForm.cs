/*
 * Shows the monitored unique names of a notification settings object as one name per line in a
 * text box and reports edits to the base control, and also offers one administrative action.
 * ActivateRoutine loads the stored string values as a baseline and fills the box with the change
 * handler detached, then attaches it. Each edit then reports either a deletion or a change against
 * that baseline, and SaveCompleted moves the baseline to the saved lines. ActionPerform routes the
 * action declared in ActionInfos to _RemoveUserSettings, which deletes one property from every
 * user and then, acting as each user, asks the notification module for its folders.
 */
using System;
using System.Windows.Forms;

using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.NotificationConfigurator
{
	public partial class SettingsForm : BasePropertiesControl
	{
		/// <summary>
		/// ActionPerform compares incoming action names against this exact string, and ActionInfos
		/// registers it.
		/// </summary>
		public const string ACTION_REMOVE_USER_SETTINGS			= "NotificationConfigurator.RemoveUsersSettings";
		
		/// <summary>
		/// Describes the single action this control offers: its caption and description come from
		/// Resource strings, its image is the delete-all image, and it sits under the File menu.
		/// </summary>
		public static readonly IActionInfo[] ActionInfos		= new[]{ new ActionInfo(ACTION_REMOVE_USER_SETTINGS,
                                                                                        Resource.ActionRemoveUserSettings,
                                                                                        Resource.ActionRemoveUserSettingsDescr,
                                                                                        Properties.Resources.ImageDeleteAllAssemblies,
                                                                                        1, ToolStripItemDisplayStyle.ImageAndText, true,
                                                                                        StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 1) }; 
		
		/// <summary>
		/// Baseline passed as the old value to ProcessValueChanged; it is null when the settings
		/// property is missing or absent.
		/// </summary>
		private string[] _MonitoredUniqNames;
		
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public SettingsForm()
		{
			InitializeComponent();
		}
		
		#endregion
		
		#region Routines

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// Reset first so that a holder without the property does not keep names from an
			// earlier activation.
			this._MonitoredUniqNames = null;
			IObjectPropertyHolder ph = this.ObjectHolder[Notification.Attributes.Settings.Tag];
			
			if( ph != null && ph.Exists )
                this._MonitoredUniqNames = ph.StringValues;
			// Detaching before filling the box keeps the load from being reported as an edit.
			// Removing the handler before adding it also means repeated activations never attach
			// it twice.
			_UnSubcribeEvents();
			this._TextBoxUniqNames.Text = string.Empty;
			if( this._MonitoredUniqNames != null )
                this._TextBoxUniqNames.Lines = this._MonitoredUniqNames;
			
			_SubcribeEvents();
		}
		
		private void _SubcribeEvents()
		{
			this._TextBoxUniqNames.TextChanged += _TextBoxUniqNames_TextChanged;
		}
		
		private void _UnSubcribeEvents()
		{
			this._TextBoxUniqNames.TextChanged -= _TextBoxUniqNames_TextChanged;
		}

		/// <summary>
		/// Empty text deletes the property rather than storing an empty list. Otherwise every line
		/// becomes a name; for example, a baseline of {"A"} and text "A" then "B" on two lines
		/// reports a change from {"A"} to {"A","B"}.
		/// </summary>
		private void _TextBoxUniqNames_TextChanged(object sender, EventArgs e)
		{
			if(String.IsNullOrEmpty(_TextBoxUniqNames.Text))
			{
				ProcessValueDeleted(Notification.Attributes.Settings.Tag);
				return;
			}
			
			var curHidden = _TextBoxUniqNames.Lines;
			
			ProcessValueChanged(Notification.Attributes.Settings.Tag, _MonitoredUniqNames, curHidden); 
		}
		
		#region ActionsBody
		
		/// <summary>
        /// Action for administration. Remove all users settings and remove "BALREADYLOADED" attribute.
        /// Configuration changes will can be imported.
		/// </summary>
		private void _RemoveUserSettings()
		{
			try
			{
				// Any answer other than OK returns before anything is changed.
				if(MessageBox.Show(Parent, Resource.AskRemoveSettings, Resource.ActionRemoveUserSettings,
				                   MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				{
					return;
				}
				// The wait cursor covers only the bulk work and is disposed even if that work
				// throws.
				using(new Dravodor.FUIS.SystemWaitCursor())
				{
					var users = Session.AccessControlManager.UserManagment.Users;

					var objectDataManager = Session.ObjectDataManager;

					var allLoadedPropTags = new[] { Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag };
					// DeleteProperties takes one tag array per user, so every row shares the same
					// one-tag array.
					var propTags = new DS.TPropertyTag[users.Length][];
					for (int i = 0; i < users.Length; i++)
					{
						propTags[i] = allLoadedPropTags;
					}

					objectDataManager.DeleteProperties(users, propTags);

					// Create folders
					foreach (var user in users)
					{
						// Each user gets a cloned session that is disposed afterwards, so acting
						// as that user never touches the form's own session.
						using (var s = Session.Session.Clone())
						{
							s.AccessControlManager.RoleManager.BeginActAs(user);
							using (var notificationManager = (INotificationManager)s.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(INotificationManager).FullName))
							{
								notificationManager.GetNotificationFolders(); // called because count of notification folders must be -> MonitoredUniqNames.Count
							}
						}
					}
					
				}
				// The Done message appears only after every user has been processed. Any exception
				// from the prompt onwards goes to the catch block instead.
				MessageBox.Show(Parent, Properties.Resources.Done, Resource.ActionRemoveUserSettings,
				                   MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exc)
			{
				// The error is shown under the action's title. Nothing already done for earlier
				// users is undone here.
				ExceptionForm.ShowException(exc, Resource.ActionRemoveUserSettings);
				return;
			}
		}
		
		#endregion
		
		#endregion
		
		#region Overriden methods

		/// <summary>
		/// The base handles its own actions first; this one runs only when the name matches
		/// exactly.
		/// </summary>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
			if(actionUniqueName == ACTION_REMOVE_USER_SETTINGS)
			{
				_RemoveUserSettings();
			}
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			// The saved lines become the new baseline, so later edits are compared with what was
			// saved.
			this._MonitoredUniqNames = this._TextBoxUniqNames.Lines;
		}
		
		public override void Shutdown()
		{
			// Detached first so the text box stops reporting into this control once it shuts down.
			_UnSubcribeEvents();
			base.Shutdown();
		}
		#endregion
	}
}
