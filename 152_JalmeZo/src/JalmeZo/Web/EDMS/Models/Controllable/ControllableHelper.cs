/*
 * Builds each field row control of the control partial form on first access and caches it. Each
 * one is created by DocumentCardHelper.CreateFieldRowControl from the form's unique name, a
 * property name from ControllablePartialFormInfo, and a Controllable attribute tag. After
 * creation, the getters adjust the settings. Reference editors for the control flag and execution
 * state get a dictionary contents tag, and the supervisory person editor is restricted to the
 * monitors group. The three date fields, the state, the note, the transference information and the
 * removal grounds are all disabled, and the dates also get format 1001. The cache belongs to each
 * instance, and Dispose does nothing.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.SimpleControls.Model;
using System;
using System.Web.Mvc;

namespace JalmeZo.Web.EDMS.Models.Controllable
{
    using Controllable = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable;

    public class ControllableHelper : IDisposable
    {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly PartialFormModel _PartialFormModel;
        private readonly DocumentCardHelper _DocumentCardHelper;

        public ControllableHelper(IJalmeZoSession jalmeZoSession, PartialFormModel partialFormModel)
        {
            _JalmeZoSession = jalmeZoSession;
            _PartialFormModel = partialFormModel;
            // One DocumentCardHelper, built from the same session and form model, creates every
            // settings object of this instance.
            _DocumentCardHelper = new DocumentCardHelper(jalmeZoSession, partialFormModel);
        }

        /// <summary>
        /// A null field means "not built yet". A null result from the factory is not cached, so it
        /// is requested again on the next read.
        /// </summary>
        private SimpleControlSettings _ControlSettings;
        public SimpleControlSettings ControlSettings
        {
            get
            {
                if (_ControlSettings == null)
                {
                    _ControlSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.ControlProperyName, Controllable.Attributes.Control.Tag);
                    // Only an object reference editor gets the dictionary contents tag; any other
                    // settings type is returned as created.
                    var tmpControl = _ControlSettings as ObjectReferenceEditControlSettings;
                    if (tmpControl != null)
                        tmpControl.DictionaryContainerContentsTag = DictionaryStatusControl.Attributes.Status.Tag.ToStringRepresentation();
                }
                return _ControlSettings;
            }
        }

        private SimpleControlSettings _SupervisoryPersonSettings;
        public SimpleControlSettings SupervisoryPersonSettings
        {
            get
            {
                if (_SupervisoryPersonSettings == null)
                {
                    _SupervisoryPersonSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.SupervisoryPersonProperyName, Controllable.Attributes.SupervisoryPerson.Tag);
                    var tmpControl = _SupervisoryPersonSettings as ObjectReferenceEditControlSettings;
                    if (tmpControl != null)
                    {
                        // The restriction allows only users and groups of the monitors group for
                        // this session. It is stored on the control as a string from ToJSString.
                        var restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction.UsersAndGroups.GetUserGroupRestriction(Groups.Monitors, _JalmeZoSession);
                        tmpControl.Restriction = restriction.ToJSString();
                    }
                }
                return _SupervisoryPersonSettings;
            }
        }

        private SimpleControlSettings _PlannedDateOfExecutionSettings;
        public SimpleControlSettings PlannedDateOfExecutionSettings
        {
            get
            {
                if (_PlannedDateOfExecutionSettings == null)
                {
                    _PlannedDateOfExecutionSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.PlannedDateOfExecutionProperyName, Controllable.Attributes.PlannedDateOfExecution.Tag);
                    _PlannedDateOfExecutionSettings.IsDisabled = true;
                    // All three date fields use this same format value.
                    _PlannedDateOfExecutionSettings.Format = 1001;
                }
                return _PlannedDateOfExecutionSettings;
            }
        }

        private SimpleControlSettings _PreviousDateOfExecutionSettings;
        public SimpleControlSettings PreviousDateOfExecutionSettings
        {
            get
            {
                if (_PreviousDateOfExecutionSettings == null)
                {
                    // This getter, though named Previous, binds the AdvancedDateOfExecution
                    // property name and tag, the same pair the controller loads and saves.
                    _PreviousDateOfExecutionSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.AdvancedDateOfExecutionProperyName, Controllable.Attributes.AdvancedDateOfExecution.Tag);
                    _PreviousDateOfExecutionSettings.IsDisabled = true;
                    _PreviousDateOfExecutionSettings.Format = 1001;
                }
                return _PreviousDateOfExecutionSettings;
            }
        }

        private SimpleControlSettings _ActualDateOfExecutionSettings;
        public SimpleControlSettings ActualDateOfExecutionSettings
        {
            get
            {
                if (_ActualDateOfExecutionSettings == null)
                {
                    _ActualDateOfExecutionSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.ActualDateOfExecutionProperyName, Controllable.Attributes.ActualDateOfExecution.Tag);
                    _ActualDateOfExecutionSettings.IsDisabled = true;
                    _ActualDateOfExecutionSettings.Format = 1001;
                }
                return _ActualDateOfExecutionSettings;
            }
        }

        private SimpleControlSettings _StateOfExecutionSettings;
        public SimpleControlSettings StateOfExecutionSettings
        {
            get
            {
                if (_StateOfExecutionSettings == null)
                {
                    _StateOfExecutionSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.StateOfExecutionProperyName, Controllable.Attributes.StateOfExecution.Tag);
                    // The state is both disabled and, for a reference editor, tied to the
                    // state-of-execution dictionary tag.
                    _StateOfExecutionSettings.IsDisabled = true;
                    var tmpControl = _StateOfExecutionSettings as ObjectReferenceEditControlSettings;
                    if (tmpControl != null)
                        tmpControl.DictionaryContainerContentsTag = DictionaryStateOfExecution.Attributes.StateOfExecution.Tag.ToStringRepresentation();
                }
                return _StateOfExecutionSettings;
            }
        }

        private SimpleControlSettings _MotionOfExecutionSettings;
        public SimpleControlSettings MotionOfExecutionSettings
        {
            get
            {
                if (_MotionOfExecutionSettings == null)
                {
                    _MotionOfExecutionSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.MotionOfExecutionProperyName, Controllable.Attributes.MotionOfExecution.Tag);
                    // The note, transference information and removal grounds fields differ only in
                    // their name and tag. Each is disabled, with no other change.
                    _MotionOfExecutionSettings.IsDisabled = true;
                }
                return _MotionOfExecutionSettings;
            }
        }

        private SimpleControlSettings _InformationAboutTransferenceOfTermsSettings;
        public SimpleControlSettings InformationAboutTransferenceOfTermsSettings
        {
            get
            {
                if (_InformationAboutTransferenceOfTermsSettings == null)
                {
                    _InformationAboutTransferenceOfTermsSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.InformationAboutTransferenceOfTermsProperyName, Controllable.Attributes.InformationAboutTransferenceOfTerms.Tag);
                    _InformationAboutTransferenceOfTermsSettings.IsDisabled = true;
                }
                return _InformationAboutTransferenceOfTermsSettings;
            }
        }

        private SimpleControlSettings _GroundsForRemovalFromControlSettings;
        public SimpleControlSettings GroundsForRemovalFromControlSettings
        {
            get
            {
                if (_GroundsForRemovalFromControlSettings == null)
                {
                    _GroundsForRemovalFromControlSettings = _DocumentCardHelper.CreateFieldRowControl(ControllablePartialFormInfo.FormUniqueName, ControllablePartialFormInfo.GroundsForRemovalFromControlProperyName, Controllable.Attributes.GroundsForRemovalFromControl.Tag);
                    _GroundsForRemovalFromControlSettings.IsDisabled = true;
                }
                return _GroundsForRemovalFromControlSettings;
            }
        }

        /// <summary>
        /// Nothing is released; the cached settings and the helper are dropped with the instance.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
