/*
 * Registers the approval point form with the plugin host. It creates a new form per request, shows
 * it inplace at normal priority, and binds it to one approval category. It lists two other forms
 * by unique name in OverridenFromsUniqueNames. Its command list is the route point actions plus a
 * notify-point-closed button that the form's ActionPerform passes to its notify manager.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Interfaces;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.FUIS.TimeSpanControl;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.ApprovalWithDepartmentsHeads
{
	public class ApprovalWithDepartmentsHeadsPointFormInfo : IFormInfoOverride
	{
		public new static readonly string UniqueName = typeof(ApprovalWithDepartmentsHeadsPointForm).Name;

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
			return new ApprovalWithDepartmentsHeadsPointForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon
		{
			get { return null; }
		}

		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}

		#endregion

		#region IDesignEditorInfo Members

		public string Name
		{
			// Name and Description come from separate resources, unlike the department form, which
			// uses one resource for both.
			get { return Resources.ApprovalWithDepartmentsHeadsPointForm_Text; }
		}

		public string Description
		{
			get { return Resources.ApprovalWithDepartmentsHeadsPointForm_Description; }
		}

		public string[] CategoryNames
		{
			get
			{
				return new[]
				{
					"JalmeZo.EDMS.Approval.Approval with departments heads"
				};
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion

		#region IFormInfoOverride Members

		/// <summary>
		/// Two names: one read from the collaborators form info, the other written out as a
		/// backslash-separated literal ending in Executors.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				return new[]
				{
					AccompliceInplaceForm.CollaboratorsInplaceFormInfo.UniqueName,
					"JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route point\\Executors"
				};
			}
		}

		#endregion

		#region ICommandsInfo Members

		public IActionInfo[] ActionInfos
		{
			get
			{
				var actions = new List<IActionInfo>();

				// The route point base actions come first; the notify action is appended after
				// them.
				actions.AddRange(RoutePointControlActions.ActionInfos);

				// Its unique name is the same ActionNames constant
				// ApprovalWithDepartmentsHeadsPointForm.ActionPerform compares, which is how a
				// click reaches the notify manager. The button shows only its image and sits under
				// the standard File menu.
				var actionNotify = new ActionInfo(
					               ActionNames.ActionNotifyPointClosed,
					               Approval.Resources.ActionNotifyPointClosedText,
					               Approval.Resources.ActionNotifyPointClosedText,
					               Approval.Resources.ImageNotify,
					               12,
					               ToolStripItemDisplayStyle.Image,
					               true,
					               StandardMenuNames.MenuItemFile);
				actions.Add(actionNotify);

				return actions.ToArray();
			}
		}

		#endregion
	}
}
