/*
 * Builds the display settings for the number, registration date, registrator and department fields
 * of the registration partial form. Each setting is built on first request and then cached for the
 * helper's lifetime. The number and date settings come from partial-form properties through
 * SimpleControlSettingsBuilder, and the UserCanEdit flag decides whether they are disabled. The
 * registrator and department settings come from DocumentCardHelper field rows and are always
 * read-only. For a new object with the numerator switched on, the number field shows a placeholder
 * text instead of the number.
 */
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using System.Web;

namespace JalmeZo.Web.EDMS.Models.DocumentRegistration
{
    public class DocumentRegistrationControlHelper
    {
        private readonly PartialFormModel _PartialFormModel;
        private readonly DocumentCardHelper _DocumentCardHelper;
        private SimpleControlSettings _NewNumberFieldSettings;
        private SimpleControlSettings _RegistrationDateFieldSettings;
        private SimpleControlSettings _RegistratorFieldSettings;
        private SimpleControlSettings _DeportamentFieldSettings;

        public DocumentRegistrationControlHelper(PartialFormModel partialFormModel)
        {
            _PartialFormModel = partialFormModel;
            // DocumentCardHelper gets the same session and form model, so its field rows read the
            // object that this form edits.
            _DocumentCardHelper = new DocumentCardHelper(_PartialFormModel.JalmeZoSession, _PartialFormModel);
        }

        /// <summary>
        /// A missing property value reads as false, so the fields stay locked unless the form
        /// allows editing.
        /// </summary>
        private bool UserCanEdit =>
            (_PartialFormModel.GetPartialPropertyBoolValue(
                 DocumentRegistrationPartialFormInfo.FormUniqueName,
                 DocumentRegistrationPartialFormInfo.UserCanEditProperyName) ?? false);


        private bool UseNumerator =>
            (_PartialFormModel.GetPartialPropertyBoolValue(
                 DocumentRegistrationPartialFormInfo.FormUniqueName,
                 DocumentRegistrationPartialFormInfo.UseNumerator) ?? false);


        /// <summary>
        /// Falls back to an empty string when the form carries no number.
        /// </summary>
        public string NewNumber =>
            _PartialFormModel.GetPartialPropertyStringValue(
                DocumentRegistrationPartialFormInfo.FormUniqueName,
                DocumentRegistrationPartialFormInfo.NewNumberProperyName) ?? string.Empty;

        public SimpleControlSettings NewNumberFieldSettings
        {
            get
            {
                // The setting is built once, so a later change to UserCanEdit, UseNumerator or
                // IsNew during this helper's life does not show in the returned setting.
                if (_NewNumberFieldSettings != null)
                    return _NewNumberFieldSettings;
                _NewNumberFieldSettings = SimpleControlSettingsBuilder.Create(
                    _PartialFormModel, DocumentRegistrationPartialFormInfo.FormUniqueName,
                    DocumentRegistrationPartialFormInfo.NewNumberProperyName,
                    DS.ptString8.ConstVal);
                // For a new object with the numerator on, the field is locked and shows the
                // NumeratorConnectedText resource. An existing object, or a new one without the
                // numerator, shows NewNumber and can be edited only when UserCanEdit is true.
                if (_PartialFormModel.IsNew &&UseNumerator)
                {
                    _NewNumberFieldSettings.IsDisabled = true;
                    _NewNumberFieldSettings.Property = Resources.NumeratorConnectedText;
                }
                else
                {
                    _NewNumberFieldSettings.IsDisabled = !UserCanEdit;
                    _NewNumberFieldSettings.Property = NewNumber;
                }
                return _NewNumberFieldSettings;
            }
        }

        public SimpleControlSettings RegistrationDateFieldSettings
        {
            get
            {
                if (_RegistrationDateFieldSettings != null)
                    return _RegistrationDateFieldSettings;
                _RegistrationDateFieldSettings = SimpleControlSettingsBuilder.Create(
                    _PartialFormModel, DocumentRegistrationPartialFormInfo.FormUniqueName,
                    DocumentRegistrationPartialFormInfo.RegistrationDateProperyName,
                    DS.ptTime.ConstVal);
                // Same caching rule as the number field; only UserCanEdit decides whether the date
                // can be changed.
                _RegistrationDateFieldSettings.IsDisabled = !UserCanEdit;
                return _RegistrationDateFieldSettings;
            }
        }

        public SimpleControlSettings RegistratorFieldSettings
        {
            get
            {
                if (_RegistratorFieldSettings != null)
                    return _RegistratorFieldSettings;
                _RegistratorFieldSettings = _DocumentCardHelper.CreateFieldRowControl(RegistrationRecord.Attributes.Registrator.Tag);
                // The registrator can never be edited here, whatever UserCanEdit says.
                _RegistratorFieldSettings.IsDisabled = true;
                return _RegistratorFieldSettings;
            }
        }

        public SimpleControlSettings DeportamentFieldSettings
        {
            get
            {
                if (_DeportamentFieldSettings != null)
                    return _DeportamentFieldSettings;
                _DeportamentFieldSettings = _DocumentCardHelper.CreateFieldRowControl(RegistrationRecord.Attributes.RegDepartment.Tag);
                // The department field is locked in every case, like the registrator.
                _DeportamentFieldSettings.IsDisabled = true;
                return _DeportamentFieldSettings;
            }
        }
    }
}
