/*
 * Supplies display-only control settings for the fields of one sending record form, each filled
 * from a value stored in the partial form model. Every settings property builds its object on
 * first access through SimpleControlSettingsBuilder, copies in the matching partial property
 * value, disables the control and caches the result in its field. Later reads return that cached
 * object, so changes made to the model after the first read are not reflected. The two action
 * flags and FileToSend are instead read from the model on every access.
 */
using JalmeZo.Web.Models;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;

namespace JalmeZo.Web.Vchasno.Models
{
    public class SendingRecordControlHelper
    {
        /// <summary>
        /// Source of every value shown; it is also handed to DocumentCardHelper, which supplies the
        /// attribute descriptions used by the error field.
        /// </summary>
        readonly PartialFormModel _PartialFormModel;
        readonly DocumentCardHelper _DocumentCardHelper;

        /// <summary>
        /// Caches for the lazily built settings; each stays null until its property is first read
        /// and is never reset afterwards.
        /// </summary>
        SimpleControlSettings _IsMultilateralSettings;
        SimpleControlSettings _EDRPOUSettings;
        SimpleControlSettings _MailSettings;
        SimpleControlSettings _IDDocSettings;
        SimpleControlSettings _SendedSettings;
        SimpleControlSettings _DeliveredSettings;
        SimpleControlSettings _ApprovedSettings;
        SimpleControlSettings _RejectedSettings;
        SimpleControlSettings _StatusSettings;
        SimpleControlSettings _ErrorSettings;

        public SendingRecordControlHelper(PartialFormModel partialFormModel)
        {
            _PartialFormModel = partialFormModel;
            _DocumentCardHelper = new DocumentCardHelper(_PartialFormModel.JalmeZoSession, _PartialFormModel);
        }

        public SimpleControlSettings IsMultilateralSettings
        {
            get
            {
                // Returning the cached object gives a view the same settings instance however many
                // times it reads the property.
                if (_IsMultilateralSettings != null)
                {
                    return _IsMultilateralSettings;
                }

                // Built with the form's unique name, the property name and the numeric argument
                // 11, whereas the text fields below pass 30.
                _IsMultilateralSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName,
                    SendingRecordPartialFormInfo.IsMultilateralPropertyName,
                    11);

                var isMultilateral = _PartialFormModel.GetPartialPropertyBoolValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.IsMultilateralPropertyName);
                // When the model holds no boolean value, Property keeps whatever the builder
                // assigned.
                if (isMultilateral.HasValue && isMultilateral.HasValue)
                {
                    _IsMultilateralSettings.Property = isMultilateral.Value;
                }

                // Disabled regardless of the stored value, so the multilateral flag can only be
                // viewed on this form.
                _IsMultilateralSettings.IsDisabled = true;

                return _IsMultilateralSettings;
            }
        }

        public SimpleControlSettings EDRPOUSettings
        {
            get
            {
                if (_EDRPOUSettings != null)
                {
                    return _EDRPOUSettings;
                }

                _EDRPOUSettings = SimpleControlSettingsBuilder.Create(
                    _PartialFormModel, 
                    SendingRecordPartialFormInfo.FormUniqueName,
                    SendingRecordPartialFormInfo.EDRPOURecipientPropertyName,
                    30);

                // The recipient code is taken as the stored string, without parsing or checking.
                var EDRPOUValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.EDRPOURecipientPropertyName);

                // Property is overwritten with the model value even when that value is empty.
                _EDRPOUSettings.Property = EDRPOUValue;
                _EDRPOUSettings.IsDisabled = true; 
                                               
                return _EDRPOUSettings;
            }
        }

        public SimpleControlSettings MailSettings
        {
            get
            {
                if (_MailSettings != null)
                {
                    return _MailSettings;
                }

                // Follows the same steps as the code field: build with form name, property name
                // and 30, copy the stored string, disable.
                _MailSettings = SimpleControlSettingsBuilder.Create(
                        _PartialFormModel,
                        SendingRecordPartialFormInfo.FormUniqueName,
                        SendingRecordPartialFormInfo.RecipientMailboxPropertyName,
                        30);

                var mailboxValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.RecipientMailboxPropertyName);

                // The recipient mailbox is shown exactly as stored.
                _MailSettings.Property = mailboxValue;
                _MailSettings.IsDisabled = true;

                return _MailSettings;
            }
        }

        public SimpleControlSettings IDDocSettings
        {
            get
            {
                if (_IDDocSettings != null)
                {
                    return _IDDocSettings;
                }

                _IDDocSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName, 
                    SendingRecordPartialFormInfo.ResultDocIDPropertyName,
                    30);

                // The value read here is the result document identifier property.
                var smsValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.ResultDocIDPropertyName);

                _IDDocSettings.Property = smsValue;
                _IDDocSettings.IsDisabled = true;

                return _IDDocSettings;
            }
        }

        public SimpleControlSettings SendedSettings
        {
            get
            {
                if (_SendedSettings != null)
                {
                    return _SendedSettings;
                }

                // The sent field is read as a string and shown as-is, without any date or state
                // conversion.
                _SendedSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName, 
                    SendingRecordPartialFormInfo.SendedPropertyName,
                    30);

                var smsValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.SendedPropertyName);

                _SendedSettings.Property = smsValue;
                _SendedSettings.IsDisabled = true;

                return _SendedSettings;
            }
        }

        public SimpleControlSettings DeliveredSettings
        {
            get
            {
                if (_DeliveredSettings != null)
                {
                    return _DeliveredSettings;
                }

                // The delivered field follows the same build, copy and disable steps.
                _DeliveredSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName, 
                    SendingRecordPartialFormInfo.DeliveredPropertyName,
                    30);

                var smsValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.DeliveredPropertyName);

                _DeliveredSettings.Property = smsValue;
                _DeliveredSettings.IsDisabled = true;

                return _DeliveredSettings;
            }
        }

        public SimpleControlSettings ApprovedSettings
        {
            get
            {
                if (_ApprovedSettings != null)
                {
                    return _ApprovedSettings;
                }

                // The approved control is bound to the Accepted partial property, not to a
                // property with its own name.
                _ApprovedSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName, 
                    SendingRecordPartialFormInfo.AcceptedPropertyName,
                    30);

                var smsValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.AcceptedPropertyName);

                _ApprovedSettings.Property = smsValue;
                _ApprovedSettings.IsDisabled = true;

                return _ApprovedSettings;
            }
        }

        public SimpleControlSettings RejectedSettings
        {
            get
            {
                if (_RejectedSettings != null)
                {
                    return _RejectedSettings;
                }

                // The rejected field follows the same build, copy and disable steps.
                _RejectedSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName, 
                    SendingRecordPartialFormInfo.RejectedPropertyName,
                    30);

                var smsValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.RejectedPropertyName);

                _RejectedSettings.Property = smsValue;
                _RejectedSettings.IsDisabled = true;

                return _RejectedSettings;
            }
        }

        public SimpleControlSettings StatusSettings
        {
            get
            {
                if (_StatusSettings != null)
                {
                    return _StatusSettings;
                }

                // The status control shows the stored status text string.
                _StatusSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName, 
                    SendingRecordPartialFormInfo.StatusTextPropertyName,
                    30);

                var smsValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.StatusTextPropertyName);

                _StatusSettings.Property = smsValue;
                _StatusSettings.IsDisabled = true;

                return _StatusSettings;
            }
        }

        public SimpleControlSettings ErrorSettings
        {
            get
            {
                if (_ErrorSettings != null)
                {
                    return _ErrorSettings;
                }

                // Unlike every other field, the error control is built from the two descriptions
                // of the ErrorText attribute instead of the numeric argument the other fields
                // pass.
                var attributeDescription = _DocumentCardHelper.GetAttributeDescription(BaseRecord.Attributes.ErrorText.Tag);
                var attributeDescription2 = _DocumentCardHelper.GetAttributeDescription2(BaseRecord.Attributes.ErrorText.Tag);

                _ErrorSettings = SimpleControlSettingsBuilder.Create(_PartialFormModel, SendingRecordPartialFormInfo.FormUniqueName, 
                    SendingRecordPartialFormInfo.ErrorTextPropertyName,
                    attributeDescription, 
                    attributeDescription2);

                var smsValue = _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.ErrorTextPropertyName);

                // The error text is copied in and disabled like the other fields, so the form only
                // displays it.
                _ErrorSettings.Property = smsValue;
                _ErrorSettings.IsDisabled = true;

                return _ErrorSettings;
            }
        }

        public bool ActionAddSignatureEnabled
        {
            get
            {
                var actionAddSignatureEnabled = _PartialFormModel.GetPartialPropertyBoolValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                                        SendingRecordPartialFormInfo.ActionAddSignatureEnabledPropertyName);
                // True only when the model holds a value and that value is true; a missing value
                // turns the action off. Not cached, so each read reflects the current model.
                return actionAddSignatureEnabled.HasValue && actionAddSignatureEnabled.HasValue && actionAddSignatureEnabled.Value;
            }
        }

        public bool ActionRejectEnabled
        {
            get
            {
                var actionRejectEnabled = _PartialFormModel.GetPartialPropertyBoolValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                                        SendingRecordPartialFormInfo.ActionRejectEnabledPropertyName);
                // The reject action follows the same rule: off unless a stored true value is
                // present, re-read on every access.
                return actionRejectEnabled.HasValue && actionRejectEnabled.HasValue && actionRejectEnabled.Value;
            }
        }

        public string FileToSend
        {
            get
            {
                // Returns the FileToSend partial property string on every read, with no caching
                // and no disabling step.
                return _PartialFormModel.GetPartialPropertyStringValue(SendingRecordPartialFormInfo.FormUniqueName,
                                                                     SendingRecordPartialFormInfo.FileToSendPropertyName);
            }
        }
    }
}
