/*
 * Hosts twelve routing settings controls in one table panel and acts as their host form.
 * Activation gives each control this form and the object holder. After the base class runs, the
 * dirty check, save, save-completed and shutdown calls go on to all the controls. A license value
 * decides whether the acting-users control stays visible, and when it is off, that control's row
 * and height are taken out of the panel. Value changes reported through IRouteManagementHostForm
 * are forwarded to the base class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement;
using Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.Notifications;
using Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement.TemplateRoutes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
namespace Dravodor.JalmeZo.EDMS.Plugins.Management {
    [ToolboxItem(false), Browsable(false)]
    public partial class RoutingDocumentsManagementForm : BasePropertiesControl, IRouteManagementHostForm {
        #region scheme constants
        /// <summary>
        /// License key read once in ActivateRoutine; its value only decides whether the
        /// acting-users control and its row stay visible.
        /// </summary>
        private const string _ACTING_USERS_IN_WORKFLOW_POINTS =
            "EDMS_Workflows_StoreActingUsersInWorkflowPoints";
        #endregion
        /// <summary>
        /// Panel height read in the constructor after InitializeComponent and ApplyFont;
        /// ActivateRoutine subtracts the hidden control's height from this stored value, not from
        /// the panel's current height.
        /// </summary>
        private readonly int _OriginalTableLayoutHeight;

        public RoutingDocumentsManagementForm()
        {
            this.InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
            this._OriginalTableLayoutHeight = this._TableLayoutPanel.Height;
        }

        private IRouteManagementSettingsControl[] _Controls;

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Defaults to disabled: a null or empty license value, or one bool.TryParse rejects
            // such as "yes", leaves this false, while "True" or "false" in any letter case are
            // taken as written.
            bool actingUsersInWorkflowPointsEnabled = false;
            var actingUsersInWorkflowPointsLicense = base.Session.GetLicenseValue(_ACTING_USERS_IN_WORKFLOW_POINTS);
            bool actingUsersInPoints;
            if (!string.IsNullOrEmpty(actingUsersInWorkflowPointsLicense) && bool.TryParse(actingUsersInWorkflowPointsLicense, out actingUsersInPoints)) {
                actingUsersInWorkflowPointsEnabled = actingUsersInPoints;
            }

            // _Controls is assigned only here, so it is null until activation; the loops in Dirty,
            // SaveRoutine, SaveCompleted and Shutdown check base.Activated before touching it.
            // This array order, not the table's row order, is the order in which the children are
            // saved and shut down.
            _Controls = new IRouteManagementSettingsControl[]
                            {
                                _DeleteWorkflowsGroupPolicyControl,
                                _PersonalRoutsPolicyControl,
                                _ManualTasksProcessingControl,
                                _PointNotificationControl,
                                _TaskContentFromDocumentControl,
                                _WorkflowCancelOnNegativeApprovalControl,
                                _WorkflowVisibilityControl,
                                _TaskNotificationControl,
                                _ColorHighlightingControl,
                                _TemplateRoutesControl,
                                _ActingUserInPointsControl,
                                _WorkflowsDisplayOptionsControl
                            };

            // HostForm is set before each child's ActivateRoutine, so a child can report changes
            // to this form while it activates; every child is activated, the acting-users one
            // included, even when that feature is off.
            foreach (var c in _Controls) {
                c.HostForm = this;
                c.ActivateRoutine(base.ObjectHolder);
            }

            if (!actingUsersInWorkflowPointsEnabled) {
                // Example: a 900-pixel panel with a 60-pixel acting-users control becomes 840
                // pixels tall; the control's RowStyle height is zeroed too, so the emptied row
                // does not keep its space.
                int widgetDelta = _OriginalTableLayoutHeight - _ActingUserInPointsControl.Height;
                _ActingUserInPointsControl.Visible = false;
                int row = _TableLayoutPanel.GetRow(_ActingUserInPointsControl);
                _TableLayoutPanel.RowStyles[row].Height = 0;
                _TableLayoutPanel.Height = widgetDelta;
            }
        }

        public override bool Dirty
        {
            get
            {
                // True as soon as any child reports Dirty; otherwise the base class's own state
                // decides.
                if (base.Activated) {
                    foreach (var c in _Controls) {
                        if (c.Dirty) return true;
                    }
                }
                return base.Dirty;
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            if (!base.Activated) return;
            foreach (var c in _Controls) {
                c.SaveCompleted();
            }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            if (!base.Activated) return;
            foreach (var c in _Controls) {
                c.SaveRoutine();
            }
        }

        public override void Shutdown()
        {
            base.Shutdown();
            if (!base.Activated) return;
            foreach (var c in _Controls) {
                c.Shutdown();
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// The three typed overloads hand a child's old and new value to the base
        /// ProcessValueChanged of the same type, and deletions go to base.ProcessValueDeleted, so
        /// child edits use the base change handling.
        /// </summary>
        void IRouteManagementHostForm.ProcessValueChanged(DS.TPropertyTag tag, bool oldValue, bool newValue)
        {
            this.ProcessValueChanged(tag, oldValue, newValue);
        }

        void IRouteManagementHostForm.ProcessValueChanged(DS.TPropertyTag tag, int oldValue, int newValue)
        {
            this.ProcessValueChanged(tag, oldValue, newValue);
        }

        void IRouteManagementHostForm.ProcessValueChanged(DS.TPropertyTag tag, short oldValue, short newValue)
        {
            this.ProcessValueChanged(tag, oldValue, newValue);
        }

        void IRouteManagementHostForm.ProcessValueDeleted(DS.TPropertyTag tag)
        {
            base.ProcessValueDeleted(tag);
        }

        /// <summary>
        /// Parameterless public form that raises the dirty-changed notification with
        /// EventArgs.Empty.
        /// </summary>
        public void RaiseDirtyChanged()
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }
    }
}
