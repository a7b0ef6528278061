/*
 * Describes the discussion management page to the host. It says how to create the page, since
 * CreateInstance returns a new ManagementForm, and where the page appears: the inplace context,
 * normal priority and one category. It also gives the display name and description from resources
 * and lists the other forms the page replaces. UniqueName is the value ManagementForm returns as
 * its FormUniqueName, which ties the page to this descriptor. Its actions are exactly the base
 * properties-control actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin
{
	/// <summary>
	/// Describes the discussion management page and replaces the listed forms in the inplace
	/// context.
	/// </summary>
	public class ManagementFormInfo : IFormInfoOverride
	{
		#region IExtensionContextInfo Members

		public FormContext Context { get { return FormContext.Inplace; } }

		public FormPriority Priority { get { return FormPriority.Normal; } }

		public IForm CreateInstance()
		{
			return new ManagementForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		#endregion

		#region IAttributesInfo Members

		public System.Drawing.Image Icon
		{
			get { return null;}
		}

		public string Description
		{
			get { return Resources.ManagementFormName;}
		}

		public string[] CategoryNames
		{
			get
			{
				// There is a single category, the library category.
				return new[] { 
					Library.Category.Name };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		/// <summary>
		/// The explicit interface member forwards to the static field, so the interface and the
		/// page report the same name.
		/// </summary>
		string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
		{
            get { return UniqueName; }
		}

		#endregion

		#region IFormInfoOverride Members

		public string Name
		{
			get { return Resources.ManagementFormName; }
		}

		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// Three entries come from other form types' constants and one is a literal path;
				// each of these forms is replaced by this page.
				return new[] { 
					LibraryForm.UniqueName,
					DocumentTypeContainerForm.UniqueName,
					FolderAccessForm.UniqueName,
					"JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access",
				};
			}
		}

		#endregion

		static public readonly string UniqueName = "DocumentDiscussion.ManagementForm";

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				// A fresh array is built on each get, so a caller that changes the returned array
				// does not change the base action list.
				List<IActionInfo> actionInfoList = new List<IActionInfo>();
				actionInfoList.AddRange(ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);
				return actionInfoList.ToArray();
			}
		}
		#endregion
	}

}
