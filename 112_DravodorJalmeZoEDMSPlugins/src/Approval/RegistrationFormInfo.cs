/*
 * Describes the registration form to the plugin host. Most members return fixed metadata: an
 * in-place context, normal priority, and an icon, name and description taken from resources. The
 * form's actions come from ApprovalBaseFormActions. The form is tied to one category and overrides
 * no other forms. CreateInstance is the only member that builds anything, and it returns a new
 * RegistrationForm on each call.
 */
#region Using Directives


using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	public class RegistrationFormInfo : IFormInfoOverride
	{
	    /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
	    public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => ApprovalBaseFormActions.ActionInfos;

		/// <summary>
		/// The host reads this value through the explicit IExtensionContextInfo.UniqueName below,
		/// so both return the same identifier.
		/// </summary>
		public static readonly string UniqueName = "RegistrationForm_00000000778B8ECF63B74D629124C98214AC0838";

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
			// No instance is cached, so every caller gets its own form.
			return new RegistrationForm();
		}

		public IFormInfo Clone()
		{
			//Реализация клонирования не требуется, так как создание инфо выполненно
			//до запуска расширений через просмотр выполненных плагинов установленных пользователем
			return null;
		}

		#endregion

		#region IExtensionContextInfo Members

		public Image Icon
		{
			get { return Resources.image_Registration; }
		}

		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		public string Name
		{
			get { return Resources.RegistrationForm_Text; }
		}

		public string Description
		{
			get { return Resources.RegistrationForm_Description; }
		}

		#endregion

		#region IExtensionContextInfo Category Members

		public string[] CategoryNames
		{
			// A new array is built on each read, so a caller that changes it does not affect later
			// reads.
			get { return new string[] { "JalmeZo.EDMS.Approval.Registration" }; }
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null for every category name, including the one listed in CategoryNames.
			return null;
		}

		#endregion

		#region IFormInfoOverride Members

		public string[] OverridenFromsUniqueNames
		{
			get { return null; }
		}

		#endregion
	}
}
