/*
 * Registers an in-place form for the category "JalmeZo.EDMS.Reporting.Controlable Report". The
 * host reads its fixed context, high priority, icon, names and category list, and calls
 * CreateInstance to get a new ReportingInplaceForm each time. OverridenFromsUniqueNames names the
 * attachments in-place form as the one this entry overrides.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;

namespace Dravodor.JalmeZo.EDMS.Reporting.Control
{
	public class ReportingInplaceFormInfo : IFormInfoOverride
	{
		#region IFormInfo Members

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
			return new ReportingInplaceForm();
		}

		public IFormInfo Clone()
		{
			// No copy is made; Clone returns null to every caller.
			return null;
		}

        public  System.Drawing.Image Icon
        {
            get {  return Resource.form_red; }
        }

		#endregion

		#region IExtensionContextInfo Members

		public string UniqueName
		{
            // This fixed GUID string is the form's identity; changing it gives the form a new
            // identity.
            get { return "{DFFB6498-AB15-48fa-9394-481815D96645}"; }
		}

		public string Name
		{
			get { return (Resource.FormDisplayCaption); }
		}

		public string Description
		{
            get { return Resource.RoutePointExecutorArrangerImplaceFormDescription; }
        }

		public string[] CategoryNames
		{
			get
			{
				return new string[] { 
									  "JalmeZo.EDMS.Reporting.Controlable Report",
									};
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null for any category name, so no category attributes are declared.
			return null;
		}

		#endregion

		#region IFormInfoOverride Members

		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// Only one form is listed here: the attachments in-place form, by its UniqName.
				return new string[] {AttachmentsInplaceForm.UniqName };
			}
		}

		#endregion
	}
}
