/*
 * Edits an assistant record that links an assistant user to an employee. On activation the form
 * reads the stored display name and subscribes to field changes. When the Assistant or Employee
 * field changes and both are filled, it builds a new display name from the two objects' names.
 * CanSave refuses a record whose two fields point to the same object. A custom action saves the
 * record, asks for confirmation, and then adds the assistant to the recommended system groups.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Plugins.Assistants
{
    /// <summary>
    /// Карточка формы записи о представителе
    /// </summary>
    [ToolboxItem(false), Browsable(false)]
    public class AssistantRecordForm : DocumentCardInplaceForm
    {
        /// <summary>
        /// The full type name serves as the form's unique name, which FormUniqueName returns.
        /// </summary>
        public static readonly string UniqName = typeof(AssistantRecordForm).ToString();

        /// <summary>
        /// Название в интерфейсе действия для добавления ответственного представителя
        /// в рекомендованные системные группы
        /// </summary>
        public static string ActionToGroupsName = "AddAssistantToRecommendedGroups";

        /// <summary>
        /// Рекомендованные системные группы, на которые нужно добавлять представителя
        /// </summary>
        public static OID[] GROUPS_RECOMMENDED = new[]
        {
            ExternalModules.EDMS.Schema.Groups.CanPrepareResolution,
            ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteViewAllRoutesOID
        };

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        public override Icon FormIcon
        {
            get { return Resource.icon_AssistantRecordForm; }
            // The setter ignores its value, so the icon always comes from the resource.
            set {  }
        }


        /// <summary>
        /// The last known display name, passed as the old value to ProcessValueChanged. It is
        /// refreshed on activation and after each save.
        /// </summary>
        private string _CurrentName;
        /// <summary>
        /// Lazily built text listing the recommended groups; null means it has not been built yet.
        /// </summary>
        private string _GroupsDescription;

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _CurrentName = string.Empty;
            _GroupsDescription = null;

            var displayName = base.ObjectHolder[PropertyTags.DisplayName];
            if (displayName != null && displayName.Exists)
                _CurrentName = displayName.StringValue;

            // Unsubscribing before subscribing keeps the handler attached only once, even if the
            // form is activated repeatedly.
            _UnadviceEvents();
            _AdviceEvents();
        }

        private string _GetGroupsDescription()
        {
            // The group list is built once per activation, because ActivateRoutine resets it to
            // null. For example, groups named A and B give "\"A\", \"B\"".
            if (_GroupsDescription == null)
            {
                var groups = Session.GetObjectsDisplayNames(GROUPS_RECOMMENDED);
                _GroupsDescription = string.Join(", ", groups.Select(item => string.Format("\"{0}\"", item)));
            }

            return _GroupsDescription;
        }

        private void _ActionToGroups_Perform()
        {
            try
            {
                // The record is saved first so the assistant value is stored. A failed save ends
                // the action silently.
                var saveStatus = base.ObjectSite.SaveObject();
                if (saveStatus == ActionStatus.Failed)
                    return;
                
                // ответственный представителя
                var tag = ExternalModules.EDMS.Schema.Assistants.Assistant.Attributes.Assistant.Tag;
                var oidAssistant = (OID)Fields[tag].Value;
                
                // предстиавитель
                var assistantName = Session.GetObjectDisplayName(oidAssistant);
                var message = string.Format(Resource.WillBeAddedToGroups, assistantName, _GetGroupsDescription());
                // Only an OK answer continues; Cancel or closing the box leaves the groups
                // unchanged.
                if (MessageBox.Show(Parent, message, Resource.AddTypicalGroups, MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Question) != DialogResult.OK)
                    return;

                // The wait cursor is shown only while the server call runs and is restored when
                // the using block ends.
                using (new SystemWaitCursor())
                    Session.AccessControlManager.UserManagment.AddToGroups(oidAssistant, GROUPS_RECOMMENDED);
            }
            catch (Exception ex)
            {
                // Any exception from the save, the name lookups or the group call is shown in the
                // error form instead of propagating.
                ExceptionForm.ShowException(ExceptionHelper2.GetExceptionMessage(ex, Session),
                    ex.ToString(), Plugins.Resource.ErrorOccured);
            }
        }


        /// <summary>
        /// Detaches the handler and clears the cached state before the base class shuts down.
        /// </summary>
        public override void Shutdown()
        {
            _UnadviceEvents();
            _CurrentName = null;
            _GroupsDescription = null;

            base.Shutdown();
        }

        /// <summary>
        /// Reloads the saved display name so the next rename uses it as the old value.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            var displayName = base.ObjectHolder[PropertyTags.DisplayName];
            if (displayName != null && displayName.Exists)
                _CurrentName = displayName.StringValue;
        }

        
        protected virtual void _AdviceEvents()
        {
            AfterFieldChanged += DocumentForm_AfterFieldChanged;
        }

        protected virtual void _UnadviceEvents()
        {
            AfterFieldChanged -= DocumentForm_AfterFieldChanged;
        }

        /// <summary>
        /// For example, if the employee is named X and the assistant is named Y, the display name
        /// becomes "X - Y". Nothing changes while either field is empty.
        /// </summary>
        protected virtual void DocumentForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
        {
            if (e.DocumentCardField != null && e.DocumentCardField.Attribute != null)
            {
                var tag = e.DocumentCardField.Attribute.Tag;
                if (tag.IsEquals(ExternalModules.EDMS.Schema.Assistants.Assistant.Attributes.Assistant.Tag)
                    || tag.IsEquals(ExternalModules.EDMS.Schema.Assistants.Assistant.Attributes.Employee.Tag))
                {
                    var fieldAssistant = Fields[ExternalModules.EDMS.Schema.Assistants.Assistant.Attributes.Assistant.Tag];
                    var fieldEmployee = Fields[ExternalModules.EDMS.Schema.Assistants.Assistant.Attributes.Employee.Tag];

                    if (fieldAssistant != null && !fieldAssistant.Empty
                        && fieldEmployee != null && !fieldEmployee.Empty)
                    {
                        var oidAssistant = (OID)fieldAssistant.Value;
                        var oidEmployee = (OID)fieldEmployee.Value;

                        var assistantName = Session.GetObjectDisplayName(oidAssistant);
                        var employeeName = Session.GetObjectDisplayName(oidEmployee);
                        var newValue = string.Format("{0} - {1}", employeeName, assistantName);
                        ProcessValueChanged(PropertyTags.DisplayName, _CurrentName, newValue);
                    }
                }
            }
        }

        public override bool CanSave
        {
            get
            {
                // Any refusal from the base class is passed through unchanged.
                if (!base.CanSave)
                    return base.CanSave;

                // The duplicate-user check only runs on an activated form.
                if (Activated)
                {
                    var fieldAssistant = Fields[ExternalModules.EDMS.Schema.Assistants.Assistant.Attributes.Assistant.Tag];
                    var fieldEmployee = Fields[ExternalModules.EDMS.Schema.Assistants.Assistant.Attributes.Employee.Tag];
                    if (fieldAssistant != null && !fieldAssistant.Empty
                        && fieldEmployee != null && !fieldEmployee.Empty)
                    {
                        var oidAssistant = (OID)fieldAssistant.Value;
                        var oidEmployee = (OID)fieldEmployee.Value;
                        // An identical assistant and employee shows a warning and blocks saving;
                        // reading CanSave can therefore open a message box.
                        if (oidAssistant.IsEquals(oidEmployee))
                        {
                            MessageBox.Show(Parent, Resource.MustSelectDifferentUsers, Plugins.Resource.ErrorOccured,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles every action first; only the groups action gets extra
            // handling here.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionToGroupsName)
            {
                _ActionToGroups_Perform();
                return;
            }
        }
    }
}
