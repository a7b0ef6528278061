/*
 * Runs the control partial form of a document card and limits it to members of the monitors group.
 * On load and before save, _HideCurrentFormIfNeed hides this form's holder for a user outside that
 * group and skips the remaining work. For monitors, load copies nine control fields from the
 * object holder into the form, and save copies eight of them back, leaving out the execution
 * state. Property names come from ControllablePartialFormInfo, and tags come from the statically
 * imported Controllable attributes.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable.Attributes;
using StateOfExecution = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable.Attributes.StateOfExecution;

namespace JalmeZo.Web.EDMS.Models.Controllable
{
    public class ControllablePartialObjectController : BasePartialViewObjectController
    {
        public ControllablePartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void AfterLoad()
        {
            base.AfterLoad();

            // When the form was hidden, its values are not loaded at all.
            if (_HideCurrentFormIfNeed())
                return;

            _ReloadValues();
        }

        /// <summary>
        /// Returns true only for a user outside the monitors group whose holder list contains this
        /// form's info, compared with ==. It hides the first such holder and stops. A monitor, or a
        /// list with no match, gives false.
        /// </summary>
        private bool _HideCurrentFormIfNeed()
        {
            // IsUserInGroups takes an array of groups; index 0 is the answer for the single group
            // asked.
            if (_PartialFormModel.ObjectHolder.Session.IsUserInGroups(new OID[] { Groups.Monitors })[0])
                return false;

            foreach (var item in _PartialFormModel.FormInfosHolders)
                if (item.FormInfo == _ViewFormInfo)
                {
                    item.Visible = false;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Copies each of the nine fields from the object holder into the form under its property
        /// name from ControllablePartialFormInfo.
        /// </summary>
        private void _ReloadValues()
        {
            _GetValueFromObjectHolder(ControllablePartialFormInfo.ControlProperyName, Control.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.SupervisoryPersonProperyName, SupervisoryPerson.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.PlannedDateOfExecutionProperyName, PlannedDateOfExecution.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.AdvancedDateOfExecutionProperyName, AdvancedDateOfExecution.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.ActualDateOfExecutionProperyName, ActualDateOfExecution.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.StateOfExecutionProperyName, StateOfExecution.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.MotionOfExecutionProperyName, MotionOfExecution.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.InformationAboutTransferenceOfTermsProperyName, InformationAboutTransferenceOfTerms.Tag);
            _GetValueFromObjectHolder(ControllablePartialFormInfo.GroundsForRemovalFromControlProperyName, GroundsForRemovalFromControl.Tag);
        }

        private void _SaveValues()
        {
            // This second group check matters when no holder matched: _HideCurrentFormIfNeed then
            // returns false even for a non-monitor, and this line still stops the write.
            if (!_PartialFormModel.ObjectHolder.Session.IsUserInGroups(new OID[] { Groups.Monitors })[0])
                return;

            _SetValueToObjectHolder(ControllablePartialFormInfo.ControlProperyName, Control.Tag);
            _SetValueToObjectHolder(ControllablePartialFormInfo.SupervisoryPersonProperyName, SupervisoryPerson.Tag);
            _SetValueToObjectHolder(ControllablePartialFormInfo.PlannedDateOfExecutionProperyName, PlannedDateOfExecution.Tag);
            _SetValueToObjectHolder(ControllablePartialFormInfo.AdvancedDateOfExecutionProperyName, AdvancedDateOfExecution.Tag);
            _SetValueToObjectHolder(ControllablePartialFormInfo.ActualDateOfExecutionProperyName, ActualDateOfExecution.Tag);
            // StateOfExecution is read in _ReloadValues but has no write here, so changes to it in
            // the form are not saved by this controller.
            _SetValueToObjectHolder(ControllablePartialFormInfo.MotionOfExecutionProperyName, MotionOfExecution.Tag);
            _SetValueToObjectHolder(ControllablePartialFormInfo.InformationAboutTransferenceOfTermsProperyName, InformationAboutTransferenceOfTerms.Tag);
            _SetValueToObjectHolder(ControllablePartialFormInfo.GroundsForRemovalFromControlProperyName, GroundsForRemovalFromControl.Tag);
        }

        public override void BeforeSave()
        {
            // The base BeforeSave runs before the visibility check and the copy of values into the
            // holder.
            base.BeforeSave();

            if (_HideCurrentFormIfNeed())
                return;

            _SaveValues();
        }

        /// <summary>
        /// Reports the same unique name as ControllablePartialFormInfo, tying this controller to
        /// that form.
        /// </summary>
        public override string UniqueName
        {
            get { return ControllablePartialFormInfo.FormUniqueName; }
        }
    }
}
