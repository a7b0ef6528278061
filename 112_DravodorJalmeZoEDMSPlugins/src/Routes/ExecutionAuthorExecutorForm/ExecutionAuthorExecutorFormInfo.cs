/*
 * Describes the execution author/executor form to the form framework as an in-place, high-priority
 * form. It is keyed by the form type's full name and attached to the execution point category. It
 * also replaces the standard in-place document card form. Its actions are exactly the base
 * author/executor form's actions, copied into a new array on each read.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm
{
	public class ExecutionAuthorExecutorFormInfo : IFormInfoOverride
	{
		#region Constants
        
		/// <summary>
		/// The key comes from the form class's full name, so renaming or moving that class changes
		/// it. The form's FormUniqueName returns this same value.
		/// </summary>
		public static readonly string UniqueName = typeof(ExecutionAuthorExecutorForm).FullName;

		#endregion

		#region IFormInfo implementation
        
		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		public FormPriority Priority
		{
			get { return FormPriority.High; }
		}

		public IForm CreateInstance()
		{
			return new ExecutionAuthorExecutorForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public System.Drawing.Image Icon
		{
			get
			{
				return Resources.image_PointExecutionAuthor;
			}
		}

		string JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
		{
			get { return ExecutionAuthorExecutorFormInfo.UniqueName; }
		}

		public string Name
		{
			get { return Resources.ExecutionAuthorExecutorForm_Text; }
		}

		public string Description
		{
			get { return Resources.ExecutionAuthorExecutorForm_Description; }
		}

		public string[] CategoryNames
		{
			get { return new string[] { "JalmeZo.EDMS.Routes.Execution point" }; }
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		public string[] OverridenFromsUniqueNames
		{
			get { return new string[] { DocumentCardInplaceForm.UniqueName }; }
		}
		#endregion

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> result = new List<IActionInfo>();
				result.AddRange(BaseAuthorExecutorFormActions.ActionInfos);
				return result.ToArray();
			}
		}
		#endregion
	}
}
