/*
 * Specializes the base author/executor route form for execution points. It identifies itself by
 * the unique name from its info class and relabels the agree action as a report action with its
 * own image. On every button update it hides the disagree action, it ignores coordination results,
 * and it keeps the route point open after an executor reports. Action lookups go through the base
 * action manager and return null when there is no manager, so each change is then skipped instead
 * of failing.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm
{
	public class ExecutionAuthorExecutorForm : 
		Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm.BaseAuthorExecutorForm
	{
		#region Implementation of abstract members of BaseAuthorExecutorForm

		protected override string FormUniqueName
		{
			get { return ExecutionAuthorExecutorFormInfo.UniqueName; }
		}
        
		protected override void InitializeActionsButtons()
		{
			base.InitializeActionsButtons();

			IAction actionAccept = _FindActionByName(ActionNames.ActionAgree);
			if (actionAccept != null)
			{
				actionAccept.Description = Resources.ReportAction;
				actionAccept.Image = Resources.image_AcceptTask;
				actionAccept.Text = Resources.ReportAction;
			}
		}

		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
            
			// This runs after the base update, so hiding the disagree action overrides any
			// visibility the base just gave it.
			IAction actionNotAccept = _FindActionByName(ActionNames.ActionNoAgree);
			if(actionNotAccept != null)
			{
				actionNotAccept.Visible = false;
			}
		}

		private IAction _FindActionByName(string name)
		{
			if (_ActionManager == null)
			{
				return null;
			}
			return _ActionManager.FindAction(name);
		}

		protected override void _ProcessCoordinationResultSet(OID oidResult)
		{
		}

		protected override bool _ClosePointAfterExecutorReport
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region ActionHolder Members
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}
		#endregion
	}
}
