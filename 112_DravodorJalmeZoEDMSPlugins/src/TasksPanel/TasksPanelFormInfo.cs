/*
 * Registers the tasks panel as a normal-priority inplace form for documents in the routing
 * category that have a tasks panel. It is bound to the document execution attribute and offered to
 * the group given by GroupRouteViewAllRoutesOID. Instances are TasksPanelForm, and its commands
 * are the standard object container inplace actions.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel;

namespace Dravodor.JalmeZo.EDMS.Plugins.TasksPanel
{
	public class TasksPanelFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup
	{
		#region IFormInfo Members

		public FormContext Context { get { return FormContext.Inplace; } }

		public FormPriority Priority { get { return FormPriority.Normal; } }

		public IForm CreateInstance()
		{
			return new TasksPanelForm();
		}

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null;}
        }

		#endregion
		#region IExtensionContextInfo Members

		/// <summary>
		/// Implemented explicitly, so UniqueName can be reached only through IExtensionContextInfo;
		/// it reuses TasksPanelForm.UniqueName.
		/// </summary>
		string IExtensionContextInfo.UniqueName{ get { return TasksPanelForm.UniqueName; } }

		/// <summary>
		/// Name and Description both return the same resource text.
		/// </summary>
		public string Name{ get { return Resources.TasksPanelFormText; } }

		public string Description { get { return Resources.TasksPanelFormText; } }

		#endregion
		#region IFormCategoryInfo Members

		public string[] CategoryNames { get { return new string[] { "JalmeZo.EDMS.Routing documents.Document with tasks panel" }; } }

		/// <summary>
		/// The same attribute is returned whatever category name is passed.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return new string[] { "EDMS_FIELD_DOCUMENT_EXECUTION" };
		}

		#endregion
		#region IFormInfoUserGroup Members

		public OID[] UserGroups { get { return new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteViewAllRoutesOID }; } }

		#endregion
		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				List<IActionInfo> list = new List<IActionInfo>();

				// No commands of its own are added; the array only copies the container actions.
				list.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

				return list.ToArray();
			}
		}

		#endregion
	}
}
