/*
 * Describes the in-place mail accounts form to the form framework: its context, priority, icon,
 * names, category, the existing form it overrides, an online help identifier, its user group and
 * its toolbar and menu actions. CreateInstance returns a new InternetMailAccountsForm on each
 * call. Each read of ActionInfos rebuilds the whole action list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.InternetMail.Plugin;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty
{
	public class InternetMailAccountsFormInfo : IFormInfoOverride, ICommandsInfo, IFormInfoOnlineHelp, IFormInfoUserGroup
	{
#region IFormInfoBase Members

		public FormContext Context { get { return FormContext.Inplace; } }

		public FormPriority Priority { get { return FormPriority.AboveNormal; } }

		public IForm CreateInstance() { return new InternetMailAccountsForm(); }

		/// <summary>
		/// Cloning is not supported, and any call throws NotSupportedException.
		/// </summary>
		public new IFormInfo Clone() { throw new NotSupportedException(); }

#endregion

#region IElementInfo Members

		public System.Drawing.Image Icon { get { return Resource.server_mail_download; } }

		/// <summary>
		/// Reuses the unique name of InternetMailAccountPropertyForm, so both report the same
		/// identity.
		/// </summary>
		public string UniqueName { get { return InternetMailAccountPropertyForm.UniqueName; } }

		public string Name { get { return Resource.MailFormName; } }

		/// <summary>
		/// The description reuses the display-name resource.
		/// </summary>
		public string Description { get { return Resource.MailFormName; } }

#endregion

#region IFormInfo Members

		public string[] CategoryNames
		{
			get
			{
				return new string[] { "JalmeZo.Messaging.Transports.InternetMail.Account with InternetMail address" };
			}
		}

		/// <summary>
		/// Returns null for every category name.
		/// </summary>
		public string[] GetCategoryAttributeNames( string categoryName ) { return null; }

#endregion

#region IFormInfoOverride Members

		public string[] OverridenFromsUniqueNames 
		{ 
		  get 
		  {
		    // Apply to Internet mail addresses
		    return new String[] { @"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.System.Messaging.Object with addresses\E-mail addresses" };
      }
    }

#endregion


#region IFormInfoOnlineHelp Members

		public String URL { get { return "0000000452B7A8E9A03B47EA9BBD7835C64EF05A"; } }

#endregion

#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Each read builds a new list, new ActionInfo objects and a new array.
				List<IActionInfo> actionInfos = new List<IActionInfo>();
				// The base property actions come first, ahead of this form's account actions.
				actionInfos.AddRange( BasePropertiesControlActions.ActionInfos );

				// The IMAP and internal-account actions are created before the POP3 action. They
				// are added to the list on their own and are also passed as its child array below.
				ActionInfo actionInfo = new ActionInfo( InternetMailAccountsForm.ActionCreateIMAPAccount, Resource.CreateExternalBoxIMAP, Resource.CreateExternalBoxIMAP,
																								Resource.POP3, -1, ToolStripItemDisplayStyle.ImageAndText, false );					
				actionInfos.Add( actionInfo );

				ActionInfo actionInfo1 = new ActionInfo( InternetMailAccountsForm.ActionCreateInternalAccount, Resource.CreateInternalBox, Resource.CreateInternalBox,
                                         Resource.POP3, -1, ToolStripItemDisplayStyle.ImageAndText, false );
				actionInfos.Add( actionInfo1 );

				// Takes the two actions built above as its child array.
				actionInfos.Add( new ActionInfo( InternetMailAccountsForm.ActionCreatePOP3Account, Resource.CreateExternalBoxPOP3, 
                                                 Resource.CreateExternalBoxPOP3, Resource.POP3, 20, ToolStripItemDisplayStyle.ImageAndText, true, 
                                                 StandardMenuNames.MenuItemFile, new ActionInfo[] { actionInfo, actionInfo1 }, false, Shortcut.None, 1 ) );


        actionInfos.Add(
           new ActionInfo(InternetMailAccountsForm.ActionEditAccount, Resource.ActionEditText, Resource.ActionEditText,
                          Resource.email_edit, 21, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, false,
                          Shortcut.None, 2 ) );

				// Delete, like the move actions below, uses ToolStripItemDisplayStyle.Image, while
				// the create and edit actions use ImageAndText.
				actionInfos.Add( new ActionInfo( InternetMailAccountsForm.ActionDeleteAccount, Resource.DeleteText, Resource.DeleteText, Resource.DeleteImg, 22,
                                 ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 3 ) );
						
				// Move up
				actionInfos.Add( new ActionInfo( InternetMailAccountsForm.ActionUpAccount, Resource.ActionUpText, Resource.ActionUpDescription, Resource.Up, 23,
                                 ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 4 ) );

				// Move down
        actionInfos.Add(new ActionInfo(InternetMailAccountsForm.ActionDownAccount, Resource.ActionDownText, Resource.ActionDownDescription, Resource.Down, 24,
                        ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 5));

				return actionInfos.ToArray();
			}
		}

#endregion

		/// <summary>
		/// The administrators group is the only user group listed.
		/// </summary>
		public DS.OID[] UserGroups { get { return new[] { Objects.AdministratorsGroupOID }; } }
	}
}
