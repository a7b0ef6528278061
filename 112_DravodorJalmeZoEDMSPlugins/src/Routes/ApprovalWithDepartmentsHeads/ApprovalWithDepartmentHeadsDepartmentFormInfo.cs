/*
 * Registers the department flag form with the plugin host. It creates a new form per request,
 * shows it inplace at normal priority, and binds it to one department category. It limits the form
 * to the administrators group and supplies the help URL. It exposes only the standard
 * properties-control actions.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using OID = DS.OID;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.ApprovalWithDepartmentsHeads
{
	public class ApprovalWithDepartmentHeadsDepartmentFormInfo :
		IFormInfo, IFormInfoOnlineHelp, IFormInfoUserGroup
	{
		/// <summary>
		/// The form's help link opens this same constant, so the two always point to one page.
		/// </summary>
		public const string HELP_URL = "https://help.example/sed-docs/approval-with-departments-heads";

		/// <summary>
		/// Taken from the form's class name, so renaming that class changes the registered unique
		/// name.
		/// </summary>
		public new static readonly string UniqueName = typeof(ApprovalWithDepartmentHeadsDepartmentForm).Name;

		/// <summary>
		/// A single static array; UserGroups returns this same instance on every call.
		/// </summary>
		private static readonly OID[] _GROUP_ADMINS = new OID[] { Objects.AdministratorsGroupOID };

		public string URL
		{
			get { return HELP_URL; }
		}

		public OID[] UserGroups
		{
			get { return _GROUP_ADMINS; }
		}

		#region IExtensionContextInfo Members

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
			return new ApprovalWithDepartmentHeadsDepartmentForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
		{
			get { return null; }
		}

		/// <summary>
		/// Explicit interface member that forwards to the static field, so host lookups and code
		/// using the static see the same name.
		/// </summary>
		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		#endregion

		#region IDesignEditorInfo Members

		public string Name
		{
			get { return Resources.ApprovalWithDepartmentsHeadsPointForm_Text; }
		}

		public string Description
		{
			get { return Resources.ApprovalWithDepartmentsHeadsPointForm_Text; }
		}

		public string[] CategoryNames
		{
			get
			{
				// A new array is built on each call, so a caller cannot alter the registered
				// category.
				return new[]
				{
					"JalmeZo.EDMS.Department.Approval with department head"
				};
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Only the base properties-control actions are copied; this form adds no commands
				// of its own.
				var actions = new List<IActionInfo>();

				actions.AddRange(BasePropertiesControlActions.ActionInfos);

				return actions.ToArray();
			}
		}

		#endregion
	}
}
