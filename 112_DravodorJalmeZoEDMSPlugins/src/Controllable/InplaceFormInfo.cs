/*
 * Describes an in-place plugin form to the host and builds it. All members return fixed values,
 * except that CreateInstance makes a new InplaceForm on each call. UniqueName is read from
 * InplaceForm, so the descriptor and the form it creates share one identifier. The form lists the
 * Monitors group as its user group, and its commands are taken from BasePropertiesControlActions.
 */
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable
{
	public class InplaceFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo, IFormInfoUserGroup, IFormInfoOnlineHelp
	{
		#region IFormInfoOverride Members

		public string[] OverridenFromsUniqueNames
		{
			get
			{
				return null;
			}
		}

		#endregion IFormInfoOverride Members

		#region IFormInfo Members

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

		/// <summary>
		/// A new form object is built on every call, so forms created through this descriptor share
		/// no state held here.
		/// </summary>
		public IForm CreateInstance()
		{
			return new InplaceForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public System.Drawing.Image Icon
		{
			get
			{
				return Resources.CommandControllableIcon1;
			}
		}

		public string UniqueName
		{
			get
			{
				return InplaceForm.UniqueName;
			}
		}

		public string Name
		{
			get
			{
				return Resources.ControllableText;
			}
		}

		public string Description
		{
			get
			{
				return Resources.ControllableDescription;
			}
		}

		public string[] CategoryNames
		{
			get
			{
				// A fresh one-element array is built on each read, so a caller that edits the
				// result does not change later reads.
				return new string[] {
					"JalmeZo.Business logic.Controllable object"
				};
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion IFormInfo Members

		#region IFormInfoUserGroup Members

		public DS.OID[] UserGroups
		{
			get
			{
				// Monitors is the only group listed; another group needs its own entry in this
				// array.
				return new DS.OID[] 
				{
					ExternalModules.EDMS.Schema.Groups.Monitors
				};
			}
		}

		#endregion IFormInfoUserGroup Members

		#region IFormInfoOnlineHelp Members

		public string URL
		{
			get
			{
				return "00000004030F102BF6CF4D6FB62FD8077F58FA02";
			}
		}

		#endregion IFormInfoOnlineHelp Members

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				// The actions are copied into a new list and then into a new array, so each caller
				// gets its own array of the shared actions.
				List<IActionInfo> actionInfos = new List<IActionInfo>();
				actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
				return actionInfos.ToArray();
			}
		}

		#endregion ICommandsInfo Members
	}
}
