using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
	/// <summary>
	/// Summary description for InplaceFormActions.
	/// </summary>
	public static class InplaceFormActions
	{
		public static IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo>					list	= new List<IActionInfo>();

				list.AddRange(ObjectContainerInplaceFormActions.ActionInfos);
				
				ActionInfo		actionCreateContact				= new ActionInfo
																	(InplaceForm.ActionCreateContactName,
																	 Resources.CreateContactButtonText,		Resources.CreateContactButtonText,		Resources.CreateContactImage,
																	 -1,
																	 ToolStripItemDisplayStyle.ImageAndText,
																	 false, null,
																	 null,
																	 false,
																	 Shortcut.None, -1);
				ActionInfo		actionCreateDistributionList	= new ActionInfo
																	(InplaceForm.ActionCreateDistributionListName,
																	 Resources.CreateDistributionGroupText,	Resources.CreateDistributionGroupText,	Resources.CreateDistributionGroupImage,
																	 -1,
																	 ToolStripItemDisplayStyle.ImageAndText,
																	 false, null,
																	 null,
																	 false,
																	 Shortcut.None, -1);
				list.Add(actionCreateContact);
				list.Add(actionCreateDistributionList);

				ActionInfo		actionCreate				= new ActionInfo
																(InplaceForm.ActionCreateButtonName,
																 Resources.CreateButtonText,	Resources.CreateButtonDesc,		Resources.CreateContactImage,
																 10,
																 ToolStripItemDisplayStyle.ImageAndText,
																 true, StandardMenuNames.MenuItemFile,
																 new ActionInfo[] { actionCreateContact, actionCreateDistributionList },
																 true,
																 Shortcut.None, 1);
				list.Add(actionCreate);


				ActionInfo		actionImportContactsFromVCF				= new ActionInfo
																			(InplaceForm.ActionImportContactsFromVCFName,
																			 Resources.ActionImportContactsFromVCFText,	Resources.ActionImportContactsFromVCFDesc,		Resources.ImageImportContacts,
																			 -1,
																			 ToolStripItemDisplayStyle.ImageAndText,
																			 false, null,
																			 null,
																			 true,
																			 Shortcut.None, -1);
				list.Add(actionImportContactsFromVCF);
				
				ActionInfo		actionAppendReferences	= new ActionInfo
																(InplaceForm.ActionImportContactsName,
																 Resources.ActionAppendReferencesText,	Resources.ActionAppendReferencesDesc,		Resources.ImageImportContacts,
																 13,
																 ToolStripItemDisplayStyle.ImageAndText,
																 true, StandardMenuNames.MenuItemFile,
																 new ActionInfo[] { actionImportContactsFromVCF },
																 true,
																 Shortcut.None, 2);
				list.Add(actionAppendReferences);


				return list.ToArray();
			}
		}
	}
}
