/*
 * Decides which session a mail-creation form should use when the user is acting on someone else's
 * behalf. GetDontPreserveActing works out a process-wide flag once. It reads a boolean attribute
 * on the mail library object and, if that is not set, falls back to membership in a group. The
 * result is cached in a static nullable under a lock. GetLoggedInUserSessionAndFormManager returns
 * the browser form's form manager. Unless the flag is set or the session already acts as its own
 * user, it swaps the out session for a tree root's session that does.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using DS;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
	public class SendRepresentingHelper
	{
		public static bool GetDontPreserveActing(IJalmeZoSession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");

			lock (_LockRoot)
			{
				// After the first call the cached value is returned, so the session argument is
				// only used by whichever caller computes it first.
				if (_DontPreserveActingUserDuringMailCreation != null)
				{
					return (bool)_DontPreserveActingUserDuringMailCreation;
				}

				bool dontPreserveActing = false;

				DS.OID OIDObject = MailLibrary.Objects.LibraryOID;

				using (IObjectHolder objectHolder = session.OpenObject(OIDObject, new DS.TPropertyTag[]
				{
					MailLibrary.Attributes.DontPreserveActingUserInformationDuringDelegatedMail.Tag
				}))
				{
					IObjectPropertyHolder iph =
						objectHolder[MailLibrary.Attributes.DontPreserveActingUserInformationDuringDelegatedMail.Tag];
					if (iph != null && iph.Exists)
					{
						dontPreserveActing = iph.BoolValue;
					}
				}

				// Only when the attribute is absent or false can group membership turn the flag
				// on; the first element of the result is read, matching the single group passed.
				if (!dontPreserveActing)
				{
					dontPreserveActing = session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.SendMailWithDutyTransferUserAddressGroup })[0];
				}

				_DontPreserveActingUserDuringMailCreation = dontPreserveActing;

				return (bool)_DontPreserveActingUserDuringMailCreation;
			}
		}

		public static IFormManager GetLoggedInUserSessionAndFormManager(
			IObjectHolder objectHolder, 
			IViewSite viewSite, 
			out IJalmeZoSession session)
		{
			BrowserForm browserForm = viewSite.ContextForm as BrowserForm;
			// The out session is assigned before the null check, so a caller getting null back
			// still receives the holder's session.
			session = objectHolder.Session;

			if (browserForm == null)
				return null;

			IFormManager formManager = browserForm.FormManager;

			if (GetDontPreserveActing(session))
				return formManager;

			// The holder's session already acts as its own user, so it is kept.
			if (objectHolder.Session.ActAsUserOID.IsEquals(objectHolder.Session.ActingUserOID))
				return formManager;
			
			// The first root node whose session acts as its own user wins; if none matches,
			// session stays the holder's session.
			foreach (TreeNode node in browserForm.ObjectsTree.TreeView.Nodes)
			{
				RootObjectTreeNode rootObjectTreeNode = node as RootObjectTreeNode;
				if (rootObjectTreeNode.JalmeZoSession.ActAsUserOID.IsEquals(rootObjectTreeNode.JalmeZoSession.ActingUserOID))
				{
					session = rootObjectTreeNode.JalmeZoSession;
					break;
				}
			}
			
			return formManager;
		}

		#region Private Data

		/// <summary>
		/// Null means not yet computed; once set, it is never reset in this class.
		/// </summary>
		private static bool? _DontPreserveActingUserDuringMailCreation;
		private static object _LockRoot = new object();

		#endregion Private Data
	}
}
