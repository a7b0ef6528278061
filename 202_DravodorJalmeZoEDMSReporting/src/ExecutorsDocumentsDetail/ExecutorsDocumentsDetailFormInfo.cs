/*
 * Describes the executors documents detail report form to the host's form plugin system. The form
 * runs without an open document at normal priority, and each CreateInstance call builds a new
 * ExecutorsDocumentsDetailForm. Its identity is that form's full type name, so descriptor and form
 * share one key. Name and description read the same resource text.
 */
using System.Drawing;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCountDetail;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorsDocumentsDetail
{
	public class ExecutorsDocumentsDetailFormInfo : IFormInfo
	{
		public FormContext Context
		{
			get
			{
				return FormContext.NoDocument;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return FormPriority.Normal; ;
			}
		}

		public IForm CreateInstance()
		{
			return new ExecutorsDocumentsDetailForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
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
				return typeof(ExecutorsDocumentsDetailForm).FullName;
			}
		}

		public string Name
		{
			get
			{
				return Resources.ExecutorsDocumentsDetail_Text;
			}
		}

		public string Description
		{
			get
			{
				return Resources.ExecutorsDocumentsDetail_Text;
			}
		}

		public string[] CategoryNames
		{
			get
			{
                // A one-element array, so the form appears under exactly one category.
                return new string[] { Category.Name };
            }
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}
	}
}
