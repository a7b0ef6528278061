/*
 * Replaces the built-in inplace document card form for objects in the "JalmeZo.EDMS.Citizens
 * requests.Request" category. It does this at normal priority and builds a fresh
 * CitezenRequestForm each time one is requested. Its toolbar and menu actions start with the
 * shared document form actions and then add a reply action and a find-recurring-requests action,
 * both under the File menu.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest
{
	using System.Drawing;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

	public class CitezenRequestFormInfo : IFormInfoOverride
	{
		/// <summary>
		/// The single form this entry replaces is the standard inplace document card, and the entry
		/// stays in the inplace context.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				return new string[] { Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.DocumentCardInplaceForm.UniqueName };
			}
		}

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

		public IForm CreateInstance()
		{
			return new CitezenRequestForm();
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

		public string UniqueName
		{
			get
			{
				return CitezenRequestForm.UniqueName;
			}
		}

		public string Name
		{
			get
			{
				return Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.DocumentFormName;
			}
		}

		public string Description
		{
			get
			{
				return Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.DocumentFormDescription;
			}
		}

		public string[] CategoryNames
		{
			get
			{
				return new string[] { "JalmeZo.EDMS.Citizens requests.Request" };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Shared document actions are copied first, so the two actions below always come
				// after them in the returned array.
				System.Collections.Generic.List<IActionInfo> result = new System.Collections.Generic.List<IActionInfo>();
				result.AddRange(Dravodor.JalmeZo.EDMS.Plugins.Documents.DocumentFormActions.ActionInfos);
				// The reply action displays image and text, while the find-recurring action below
				// displays only its image.
				var reply = new ActionInfo(ActionNames.ActionReply, Resources.ActionReply, Resources.ActionReply, Resources.image_Mail, 20, ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 2);
				result.Add(reply);
				var findRecurringCitizenRequests = new ActionInfo(ActionNames.ActionFindRecurringCitezenRequests, Resources.ActionFindRecurringCitezenRequests, Resources.ActionFindRecurringCitezenRequests, Resources.image_PhisicalPersonDocuments, 21, ToolStripItemDisplayStyle.Image, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 3);
				result.Add(findRecurringCitizenRequests);
				return result.ToArray();
			}
		}
	}
}
