/*
 * Describes the report-building form to the host. It opens in a non-modal window with normal
 * priority for the category "JalmeZo.EDMS.Reporting.Task", and CreateInstance builds a new
 * ReportOnControl on each call. Its unique name is ReportOnControl's full type name, and Name and
 * Description return the same resource string.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl
{
	public class ReportOnControlInfo : IFormInfo
	{
		#region IFormInfo Members

		public FormContext Context
		{
			get { return  FormContext.NonModalWindow; }
		}

		public FormPriority Priority
		{
			get { return FormPriority.Normal; }
		}

		public IForm CreateInstance()
		{
			return new ReportOnControl();
		}

		public IFormInfo Clone()
		{
			// Clone returns null rather than a copy.
			return null;
		}

        public  System.Drawing.Image Icon
        {
            get { return Resource.column_chart; }
        }

        #endregion

        #region IExtensionContextInfo Members

		public string UniqueName
		{
			// Derived from the type name, so renaming or moving ReportOnControl changes this
			// identity.
			get { return  typeof(ReportOnControl).FullName; }
		}

		public string Name
		{
			get { return  Resource.ConstructionOfReport; }
		}

		public string Description
		{
			get { return Resource.ConstructionOfReport; }
		}

		public string[] CategoryNames
		{
			get
			{
				return new string[] {
									  "JalmeZo.EDMS.Reporting.Task",};
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns null for any category, so no category attributes are declared.
			return null;
		}

		#endregion

	}
}
