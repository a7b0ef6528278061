/*
 * Drives the partial form for an internet mail address object. BeforeLoad sets edit-only mode and
 * stores values in the partial form model under this form's unique name: an admin flag, the new
 * flag, the outbound SMTP channel list, the address split into name and domain, and a three-state
 * deletion setting. BeforeSave reads the name, domain and deletion keys back under the same names,
 * rebuilds the stored address and display name, and writes or removes the deletion attribute. Both
 * methods call the base implementation after their own work.
 */
namespace JalmeZo.Web.Mail.Models.Account
{
    using System.Collections.Generic;

    using DS;

    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings.Attributes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.FUIS.Util;

    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.Forms;

    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
    using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using SMTPAddressNormalizer = Dravodor.InternetMail.Address.SMTPAddressNormalizer;

    public class InternetMailAddressPartialViewObjectController : BasePartialViewObjectController
    {
        public InternetMailAddressPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            _PartialFormModel.EditMode = EditMode.EditOnly;

            // Group membership is checked for ActAsUserOID, the acting user of the session.
            _SetPartialProperty("IsUserAdmin", _PartialFormModel.JalmeZoSession.AccessControlManager.UserManagment.IsUserInGroup(_PartialFormModel.JalmeZoSession.ActAsUserOID, Objects.AdministratorsGroupOID));

            _SetPartialProperty("IsNew", _PartialFormModel.IsNew);

            // Fixed root object and property tag whose children are listed as outbound channels.
            OID internetMailAddressRoot = "000000008649EA0377804632A91751112A63AE44".ToOID();
            TPropertyTag tag = "0x80171F00".ToPropertyTag();

            // A null or empty result leaves SMTPOutBoundChannels unset, so the view must cope with
            // its absence.
            OID[] smtpsOIDS = this._PartialFormModel.JalmeZoSession.Session.ObjectDataManager.GetChildren(internetMailAddressRoot, tag);

            if (smtpsOIDS != null && smtpsOIDS.Length > 0)
            {
                // current SMTP list ---------------------------------------------
                string[] smtpDisplayNames = this._PartialFormModel.JalmeZoSession.GetObjectsDisplayNames(smtpsOIDS);
                Dictionary<string, string> smtpList = new Dictionary<string, string>();
                // Display names are matched to OIDs by position, so both arrays must have the same
                // order and length. The key is the OID's string form; a repeated OID overwrites
                // the earlier entry.
                for (int i = 0; i < smtpsOIDS.Length; i++)
                {
                    smtpList[smtpsOIDS[i].ToStringRepresentation()] = smtpDisplayNames[i];
                }

                if (smtpList.Count > 0)
                {
                    _SetPartialProperty("SMTPOutBoundChannels", smtpList);
                }
            }

            // smtpSettings
            {
                string name = string.Empty;
                string domainName = string.Empty;
                _LoadName(this._PartialFormModel.ObjectHolder, out name, out domainName);

                _SetPartialProperty("UserName", name);
                _SetPartialProperty("UserAddressDomain", domainName);

                // Three states for the combo box: 1 means the attribute is stored as true, 2 means
                // stored false, and 0 means the attribute is absent (inherited). BeforeSave maps
                // these values back.
                if (this._PartialFormModel.ObjectHolder[AllowDeletionViaPOP3ForClientInternalAddress.Tag].Exists)
                {
                    bool isFolderPublicAllowDelete = this._PartialFormModel.ObjectHolder[AllowDeletionViaPOP3ForClientInternalAddress.Tag].BoolValue;
                    _SetPartialProperty("DeleteMessegeSettingsComboBox", isFolderPublicAllowDelete ? 1 : 2);
                }
                else
                {
                    // inherited
                    _SetPartialProperty("DeleteMessegeSettingsComboBox", 0);
                }
            }
            base.BeforeLoad();
        }

        private void _LoadName(IObjectHolder objectHolder, out string name, out string domainName)
        {
            name = string.Empty;
            domainName = string.Empty;

            if (!objectHolder[Address.PR_EMAIL_ADDRESS].Exists)
            {
                if (objectHolder.Parent[PropertyTags.UserLogin].Exists)
                {
                    name = SMTPAddressNormalizer.Normalize(objectHolder.Parent[PropertyTags.UserLogin].StringValue);
                }

                return;
            }

            string fullEmailAddress = objectHolder[Address.PR_EMAIL_ADDRESS].StringValue;

            var index = fullEmailAddress.IndexOf('@');
            if (index != -1)
            {
                name = fullEmailAddress.Substring(0, index);
                // The length is everything after the '@', so an address ending in '@' yields an
                // empty domain.
                domainName = fullEmailAddress.Substring(index + 1, fullEmailAddress.Length - index - 1);
            }
            else
            {
                name = fullEmailAddress;
                domainName = string.Empty;
            }
        }

        /// <summary>
        /// Every partial property is scoped under InternetMailAddressFormInfo.FormUniqueName, which
        /// must match the name used in BeforeSave reads.
        /// </summary>
        private void _SetPartialProperty(string key, object value)
        {
            _PartialFormModel.SetPartialPropertyValue(InternetMailAddressFormInfo.FormUniqueName, key, value);
        }

        public override void BeforeSave()
        {
            string name = _PartialFormModel.GetPartialPropertyStringValue(InternetMailAddressFormInfo.FormUniqueName, "UserName");
            string domain = _PartialFormModel.GetPartialPropertyStringValue(InternetMailAddressFormInfo.FormUniqueName, "UserAddressDomain");

            string fullEmailAddress = string.Format("{0}@{1}", name, domain);
            this._PartialFormModel.ObjectHolder[Address.PR_EMAIL_ADDRESS].StringValue = fullEmailAddress;
            this._PartialFormModel.ObjectHolder[ObjectPropertyTags.DisplayName].StringValue = fullEmailAddress;

            // A null value, or any value other than 1 or 2, removes the attribute. This returns
            // the setting to the inherited state that BeforeLoad shows as 0.
            int? deleteMessagesSettingsComboBox = _PartialFormModel.GetPartialPropertyIntValue(InternetMailAddressFormInfo.FormUniqueName, "DeleteMessegeSettingsComboBox");

            if (deleteMessagesSettingsComboBox.HasValue)
            {
                switch (deleteMessagesSettingsComboBox.Value)
                {
                    case 1:
                        _PartialFormModel.ObjectHolder[AllowDeletionViaPOP3ForClientInternalAddress.Tag].BoolValue = true;
                        break;
                    case 2:
                        _PartialFormModel.ObjectHolder[AllowDeletionViaPOP3ForClientInternalAddress.Tag].BoolValue = false;
                        break;
                    default:
                        _PartialFormModel.ObjectHolder[AllowDeletionViaPOP3ForClientInternalAddress.Tag].DeleteValue();
                        break;
                }
            }
            else
            {
                _PartialFormModel.ObjectHolder[AllowDeletionViaPOP3ForClientInternalAddress.Tag].DeleteValue();
            }

            base.BeforeSave();
        }
    }
}
