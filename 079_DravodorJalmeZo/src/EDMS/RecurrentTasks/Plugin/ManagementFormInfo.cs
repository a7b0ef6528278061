/*
 * Describes ManagementForm to the host: it is shown in place at normal priority, takes its name
 * and description from resources, and sits in one category. It declares itself an override of the
 * library, document type container, folder access and publication access forms, named by their
 * unique names. CreateInstance returns a new ManagementForm on each call, while Clone, Icon and
 * GetCategoryAttributeNames return null. The unique name is set once in the static constructor and
 * read both by ManagementForm.FormUniqueName and by the explicit IExtensionContextInfo.UniqueName.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin
{
	public class ManagementFormInfo : IFormInfoOverride, IFormInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo
	{
		public static readonly string UniqueName;

		public FormContext Context
		{
			get
			{
				return FormContext.Inplace;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return FormPriority.Normal;
			}
		}

		static ManagementFormInfo()
		{
			UniqueName = "RecurrentTasks.ManagementForm";
		}

		public ManagementFormInfo()
		{
		}

		public IForm CreateInstance()
		{
			return new ManagementForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public System.Drawing.Image Icon
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Implemented explicitly because the class already has a static field named UniqueName,
		/// and an instance property cannot share that name.
		/// </summary>
		string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		public string Description
		{
			get
			{
				return Resources.ManagementFormDescription;
			}
		}

		public string Name
		{
			get
			{
				return Resources.ManagementFormName;
			}
		}

		public string[] CategoryNames
		{
			get
			{
				return new string[] { "JalmeZo.EDMS.Recurrent tasks.Library" };
			}
		}

		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// A new array is built on each call; the last entry is a literal path of form
				// names rather than a UniqueName constant.
				return new string[] { LibraryForm.UniqueName, DocumentTypeContainerForm.UniqueName, FolderAccessForm.UniqueName, "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access" };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
		{
			get
			{
				List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfos = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
				// Offers only the standard BasePropertiesControl actions, copied into a new array
				// on each call.
				actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
				return actionInfos.ToArray();
			}
		}
	}
}
