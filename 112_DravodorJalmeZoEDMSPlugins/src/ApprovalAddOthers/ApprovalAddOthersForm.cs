/*
 * Extends the author/executor approval form so that an agree result can add more approvers. When
 * the user agrees and the additional-approvers property has a value, a SelectEmployeesForm dialog
 * opens, filled with those approvers. Cancel stops the action before the base class records
 * anything. OK stores the chosen users and fetches the manager from the external module if it is
 * not yet loaded. SaveCoordinationData then creates route points for those users before the base
 * save. ActivateRoutine resets this state and Shutdown disposes the manager.
 */
using DS;
using Dravodor.JalmeZo.EDMS.Plugins.Approval;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.TemplateLibrary;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Plugins.ApprovalAddOthers
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class ApprovalAddOthersForm : ApprovalAutorExecutorForm
    {
        #region Properties

        /// <summary>
        /// Идентификаторы добавляемых согласующих 
        /// </summary>
        private OID[] _AddApprovers;

        /// <summary>
        /// Fetched lazily from the external module only after the dialog is confirmed; it is
        /// disposed in Shutdown.
        /// </summary>
        private IApprovalAddOthersManager _ApprovalManager;

        /// <inheritdoc />
        protected override string FormUniqueName
        {
            get { return ApprovalAddOthersFormInfo.UniqueName; }
        }

        #endregion
        #region Methods

        /// <inheritdoc />
        protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

            // Both are reset so that a newly activated object never reuses an earlier selection or
            // manager.
            _ApprovalManager = null;
            _AddApprovers = null;
        }

        protected override void _ActionsAgreeNotAgree(OID approvalResult)
        {
            // Cleared on every call, so a not-agree result after an earlier agree adds nobody.
            _AddApprovers = null;
            // Результат согласован - отобразить форму для выбора согласующих
            if (approvalResult.IsEquals(Result.AgreeOID))
            {
                // If the category lacks the additional-approvers attribute or the property has no
                // value, the dialog is skipped and the base action runs directly.
                var approvers1PropertyAttribute = ObjectHolder[ApprovalWithAddOthers.Attributes.AdditionalApprovers.Tag];
                if (approvers1PropertyAttribute != null && approvers1PropertyAttribute.Exists)
                {
                    // Текущие согласующие 
                    var approversUsersIDs = approvers1PropertyAttribute.OIDs;

                    // Отображаем форму для выбора согласующих
                    using (var selectEmployeesForm = new SelectEmployeesForm())
                    {
                    // The dialog starts with the current additional approvers. After OK,
                    // _AddApprovers takes whatever Users holds at that point.
                    selectEmployeesForm.Users = approversUsersIDs;
                    selectEmployeesForm.Session = this.Session;

                    if (selectEmployeesForm.ShowDialog(this.Parent)== DialogResult.OK)
                    {
                        _AddApprovers = selectEmployeesForm.Users;
                        if (_ApprovalManager == null)
                            _ApprovalManager = (IApprovalAddOthersManager)Session.ExternalModuleManager.GetExternalModuleInterface("EDMS.RoutingDocuments", typeof(IApprovalAddOthersManager).FullName);
                    }
                    else
                    {
                        // Cancel returns before the base call, so no agree result is recorded.
                        return;
                    }
                    }
                }
            }

            base._ActionsAgreeNotAgree(approvalResult);
        }

        protected override bool SaveCoordinationData(OID oidResult)
        {
            // A null or empty selection only runs the base save. Otherwise the new points are
            // created before the base saves the result.
            if (_AddApprovers != null && _AddApprovers.Length > 0)
            {
                _AppendApprovers(_AddApprovers);
            }

            return base.SaveCoordinationData(oidResult);
        }

        /// <summary>
        /// Reads .Value, so LinkedDocument and Author must have values here. _ApprovalManager is
        /// set whenever _AddApprovers came from a confirmed dialog. The manager receives the
        /// document, the route, the current route point, the author and the users.
        /// </summary>
        private void _AppendApprovers(OID[] approversUsersIDs)
        {
            var documentId = LinkedDocument.Value;
            var authorID = Author.Value;
            _ApprovalManager.CreatePoints(documentId, RouteObject.Id, ObjectHolder.Id, authorID, approversUsersIDs);
        }
        #endregion
        #region ActionPerform

        /// <inheritdoc />
        public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}
		#endregion
		#region Shutdown

		/// <inheritdoc />
		public override void Shutdown()
		{
            // Disposes the manager when one was fetched, then runs the base shutdown.
            if (_ApprovalManager != null)
                Disposable.TryDisposeAndClear(ref _ApprovalManager);

            base.Shutdown();
		}

        #endregion
    }
}
