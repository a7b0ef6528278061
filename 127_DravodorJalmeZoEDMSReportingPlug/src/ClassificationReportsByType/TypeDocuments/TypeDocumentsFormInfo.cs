/*
 * Describes TypeDocumentsForm to the plugin host: an inplace form of normal priority with no icon
 * and a localised name and description. It is bound to the Document types attribute of the
 * classification-reports-by-type category and exposes the standard inplace container actions.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.TypeDocuments
{
	using System.Collections.Generic;
	using System.Drawing;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
	using Resource = Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType.Resource;
	using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType;

	public class TypeDocumentsFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		/// <summary>
		/// Uses the form's full type name, so the info and the form share one name.
		/// </summary>
		public static readonly string UniqueName = TypeDocumentsForm.UniqueName;

		#region IFormInfo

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
			return new TypeDocumentsForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		#endregion IFormInfo

		public Image Icon
		{
			get { return null;}
		}

		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		public string Description
		{
			get	{ return Resource.DocumentTypesFormDescription;}
		}

		/// <summary>
		/// Together with GetCategoryAttributeNames, names where the form applies; the attribute
		/// name returned is the same for any category passed.
		/// </summary>
		public string[] CategoryNames
		{
			get { return new[] { "JalmeZo.EDMS.Reporting.Classification reports by type" }; }
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return new string[] {"Document types"};
		}

		public string Name
		{
			get { return Resource.DocumentTypes; }
		}
		public IActionInfo[] ActionInfos
		{
			get
			{
				// Copies the standard inplace container actions into a new array on each read, so
				// callers never share one array.
				var list = new List<IActionInfo>();
				list.AddRange(ObjectContainerInplaceFormActions.ActionInfos);
				return list.ToArray();
			}
		}
	}
}
