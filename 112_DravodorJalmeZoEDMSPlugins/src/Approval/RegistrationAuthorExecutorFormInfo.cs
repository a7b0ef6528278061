/*
 * Describes the registration form to the forms plugin host: an inplace form of normal priority,
 * shown under the registration category, whose unique name is the form class's full type name.
 * CreateInstance builds a new form on every call. The same UniqueName is returned by the static
 * field, the explicit IExtensionContextInfo member and the form's FormUniqueName.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	public class RegistrationAuthorExecutorFormInfo : IFormInfoOverride
	{
		public static readonly string UniqueName = typeof(RegistrationAuthorExecutorForm).FullName;

		#region IFormInfo Members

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
			return new RegistrationAuthorExecutorForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public System.Drawing.Image Icon
		{
			get { return null; }
		}

		#endregion

		#region IExtensionContextInfo Members

		string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		public string Name
		{
			get { return Resources.RegistrationFormName; }
		}

		public string Description
		{
			get { return Resources.RegistrationFormName; }
		}

		#endregion

		#region ICommandsInfo Members

		public string[] CategoryNames
		{
			// A new one-element array is built on every read.
			get { return new string[] { "JalmeZo.EDMS.Approval.Registration" }; }
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion

		#region IFormInfoOverride Members

		public string[] OverridenFromsUniqueNames
		{
			get { return null; }
		}

		#endregion

		#region ICommandsInfo Members


		public IActionInfo[] ActionInfos
		{
			get 
			{
				// Returns a fresh array on each read, copied from the base author/executor action
				// infos without additions.
				var ret = new System.Collections.Generic.List<IActionInfo>();

				ret.AddRange(BaseAuthorExecutorFormActions.ActionInfos);

				return ret.ToArray(); 
			}
		}

		#endregion
	}


}
