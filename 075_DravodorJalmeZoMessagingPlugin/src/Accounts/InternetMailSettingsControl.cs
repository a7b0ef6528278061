/*
 * Supplies a global settings page with one button that opens the acting user's address settings in
 * a modal window form. The page returns itself as its settings control and asks for the connection
 * to the server to be validated. The companion info class names the page by the control's full
 * type name and creates a new control for each request.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.Messaging.Plugin.Accounts
{
	[ToolboxItem(false), Browsable(false)]
	public partial class InternetMailSettingsControl : BaseGlobalSettingsControl
	{
		public InternetMailSettingsControl()
		{
			InitializeComponent();
		}

		public override Control SettingsControl
		{
			get { return this; }
		}

		protected override bool NeedValidateConnectionToServer
		{
			get { return true; }
		}

		#region Event handlers


		private void _SettingsButton_Click(object sender, EventArgs e)
		{
			_ShowDialogInternetMailSettings();
		}

		#endregion

		private void _ShowDialogInternetMailSettings()
		{
			// With no session there is no user to open, so the click is ignored.
			if (_JalmeZoSession == null)
				return;

			using (new SystemWaitCursor())
			{
				// The user object is disposed only after the modal dialog closes, because the form
				// loads it and is shown inside this block.
				using (IObjectHolder user = _JalmeZoSession.OpenObject(_JalmeZoSession.ActAsUserOID))
				{
					IWindowForm form = ((IInfoManagerSupport)user.Category).FormInfoManager.OpenForm(FormContext.Window, null) as IWindowForm;
					if (form == null)
						return;
					// The site ties the form to the user object and is passed to LoadObject below,
					// so it must exist before loading.
					var site = new WindowFormObjectSite(form, user);
					form.SetSite(_JalmeZoSession.ViewSite);

					IPersistObject persist = form as IPersistObject;
					if (persist != null)
					{
						// Loads only the user's address hierarchy attribute, so the dialog edits
						// just that part of the user object.
						persist.LoadObject(user, user.Category[ObjectWithAddresses.AddressHierarchyTag], site);
					}

					var defaultForm = form as IDefaultWindowForm;
					if(defaultForm != null)
						defaultForm.InplaceFormCollectionContainer.ShowAttachmentsBar = false;

					form.ShowModal();
				}
			}

		}
	}

	public class InternetMailSettingsControlInfo : IGlobalSettingsInfo
	{

		public string UniqueName
		{
			get { return typeof(InternetMailSettingsControl).FullName; }
		}

		public string DisplayName
		{
			get { return Resource.InternetMailAccountPropertyFormName; }
		}

		public string Description
		{
			get { return Resource.ConfiguringInternetMail; }
		}

		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}


		public System.Drawing.Image Image
		{
			get
			{
				return Resource.server_mail_upload;
			}
		}


		public IGlobalSettingsControl CreateInstance()
		{
			return new InternetMailSettingsControl();
		}
	}
}
