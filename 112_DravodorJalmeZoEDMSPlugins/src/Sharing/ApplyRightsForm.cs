/*
 * Modal confirmation dialog that applies standard EDMS rights to the folder in FolderID when OK is
 * clicked. Session and FolderID must be set before it is shown, because the OK handler uses both
 * to fetch the access-rights module from the session's external modules manager.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.FUIS.ErrorUI;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Sharing
{
	public partial class ApplyRightsForm : Form
	{
		public IJalmeZoSession Session { get; set; }

		public OID FolderID { get; set; }

		public ApplyRightsForm()
		{
			InitializeComponent();

			JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
		}

		private void _ButtonClose_Click(object sender, EventArgs e)
		{

		}

		private void _ButtonOK_Click(object sender, EventArgs e)
		{
			try
			{
				using (new SystemWaitCursor())
				{
                    using (IAccessRightsManagement accessRightsManagement = (IAccessRightsManagement)Session.Session.ExternalModulesManager.
                        GetExternalModuleInterface("EDMS", typeof(IAccessRightsManagement).FullName))
					    accessRightsManagement.ApplyStandartRightsForFolder(FolderID);
				}
			}
			catch (Exception ex)			
			{
				ExceptionForm.ShowException(ex, Text);

				// The OK button's DialogResult would otherwise close the dialog after the error;
				// resetting it keeps the dialog open so the user can retry or cancel.
				DialogResult = DialogResult.None;
			}
		}
	}
}
