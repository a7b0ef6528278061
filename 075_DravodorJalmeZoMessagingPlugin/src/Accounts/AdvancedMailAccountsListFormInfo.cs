/*
 * Describes an in-place form for the address hierarchy attribute of address-bearing objects. It
 * supplies the form's icon, localized name and description, creates a new
 * AdvancedMailAccountsListForm on request, and builds the toolbar actions the form exposes. The
 * host reads these properties to decide where and how the form appears, and the form itself is
 * built only through CreateInstance.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.Plugin.Accounts
{
	public class AdvancedMailAccountsListFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		#region Implementation of IFormInfo

		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}

		public IForm CreateInstance()
		{
			return new AdvancedMailAccountsListForm();
		}

		/// <summary>
		/// Cloning is refused, so a caller that copies form infos gets a NotSupportedException
		/// instead of a copy.
		/// </summary>
		public IFormInfo Clone()
		{
			throw new NotSupportedException();
		}

		#endregion

		#region Implementation of IExtensionContextInfo

		public System.Drawing.Image Icon
		{
			get
			{
				return Resource.server_mail_download;
			}
		}

		public string UniqueName
		{
			// Reuses the form's own UniqueName constant, so this info and the form it creates are
			// matched by the same name.
			get { return AdvancedMailAccountsListForm.UniqueName; }
		}

		public string Name
		{
			get { return Resource.AdvancedMailAccountsListFormName; }
		}

		public string Description
		{
			get { return Resource.AdvancedMailAccountsListFormDesc; }
		}

		public string[] CategoryNames
		{
			get { return new[] {ObjectWithAddresses.Name}; }
		}

		/// <summary>
		/// The categoryName argument is ignored, so every category gets the same single attribute:
		/// the address hierarchy.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return new[] {ObjectWithAddresses.AddressHierarchyName};
		}

		#endregion Implementation of IExtensionContextInfo

		public IActionInfo[] ActionInfos
		{
			get
			{
				// A new list is built on every read, so each caller gets its own array. The base
				// property-control actions come first, and the account actions follow in the order
				// they are added.
				var actionsInfo = new System.Collections.Generic.List<IActionInfo>();

				actionsInfo.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

				ActionInfo actionMoveAccountUp;
				actionsInfo.Add(actionMoveAccountUp = new ActionInfo(ActionNames.OpenAccount,
				                                                     Resource.ActionEditText,
				                                                     Resource.ActionEditTextToolTip, Resource.email_edit,
				                                                     2, ToolStripItemDisplayStyle.ImageAndText));

		        ActionInfo actionMoveAccount;
				// Delete shows only its image and uses the same text as both its label and its
				// tooltip.
				actionsInfo.Add(actionMoveAccount = new ActionInfo(ActionNames.DeleteAccount,
                                                                 Resource.DeleteText,
																 Resource.DeleteText, Resource.DeleteReportImage,
																 3, ToolStripItemDisplayStyle.Image));


				ActionInfo actionOpenAccountProperties;
				// The move up and move down actions are image-only, unlike the edit action, which
				// shows both image and text.
				actionsInfo.Add(actionMoveAccountUp = new ActionInfo(ActionNames.MoveAccountUp,
				                                                     Resource.ActionUpText,
				                                                     Resource.ActionUpDescription, Resource.Up,
				                                                     4, ToolStripItemDisplayStyle.Image));

				actionsInfo.Add(actionOpenAccountProperties = new ActionInfo(ActionNames.MoveAccountDown,
				                                                             Resource.ActionDownText,
				                                                             Resource.ActionDownDescription, Resource.Down,
				                                                             5, ToolStripItemDisplayStyle.Image));

				return actionsInfo.ToArray();

			}
		}
	}
}
