/*
 * Describes the contact card form for mail-user objects. It sits at the center, replaces another
 * document-card form named by its full type-name string, and builds a
 * ContactPartialContainerObjectController to drive it. PropertyTagsToHide supplies property tags
 * as strings, which the controller passes to the form model on load. On save the controller parses
 * stored keys back into tags, so both sides depend on the same string form.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.MailControls.Models.Contact
{
    public class ContactPartialDocumentCardInfo : IPartialDocumentCardInfo, IDocumentCardFormInfoTagsOverride, JalmeZo.Web.Modules.Forms.IFormInfoOverride
    {
        #region IPartialFormInfo Members

        public string URL
        {
            // An application view path, not a plugin path like the ones the button infos use.
            get { return "~/Views/Contact/_ContactControl.cshtml"; }
        }

        public PositionEnum Position
        {
            // Center placement, whereas every button info here uses Top.
            get { return PositionEnum.Center; }
        }

        public string[] CategoryNames
        {
            // The category is a literal string, unlike the button infos, which read
            // OutboundMessage.CategoryName from the schema.
            get { return new[] { "JalmeZo.System.Messaging.Mail user", }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
        {
            // The controller gets this instance as its form info, so its cast back to
            // ContactPartialDocumentCardInfo succeeds and PropertyTagsToHide is applied.
            return new ContactPartialContainerObjectController(this, applicationController, objectModel);
        }

        /// <summary>
        /// A public static field set once when the type initializes; it is not readonly, so
        /// assigning it would change the key for this info and its controller alike.
        /// </summary>
        public static string FormUniqueName = typeof(ContactPartialDocumentCardInfo).FullName;

        #endregion IPartialFormInfo Members

        #region IFormInfo Members

        public string Name
        {
            get { return "Contact Editor"; }
        }

        public string Description
        {
            get { return "Contact Editors"; }
        }

        /// <summary>
        /// Returns the static FormUniqueName, which the controller also reports as its UniqueName
        /// and uses as its property key.
        /// </summary>
        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        #endregion IFormInfo Members

        #region IFormInfoOverride Members

        public int PositionIndex
        {
            // Index 1, lower than any of the button infos' indexes (15, 16 and 20).
            get { return 1; }
        }

        public string[] OverridenFromsUniqueNames
        {
            // A literal type name, so renaming the overridden form's type does not update it and
            // the compiler cannot check it.
            get { return new[] { "JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo", }; }
        }
        #endregion IFormInfoOverride Members

        #region IPartialDocumentCardInfo Members

        public string[] PropertyTagsToHide
        {
            // Builds a new array on every read, so changes made to a returned array are not seen
            // by later reads.
            get
            {
                // Covers name parts, company and title, phones and faxes, three e-mail slots,
                // home, other and main address fields, and a few account and encryption entries.
                // Two entries are raw literal strings rather than converted schema tags, and like
                // the rest they must parse with ToPropertyTag.
                string[] result = {
                    MailUser.Attributes.PR_DISPLAY_NAME_PREFIX.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_GIVEN_NAME.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_SURNAME.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_MIDDLE_NAME.Tag.ToStringRepresentation(),
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation(),
                    MailUser.Attributes.PR_NICKNAME.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_BIRTHDAY.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_COMPANY_NAME.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_DEPARTMENT_NAME.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_TITLE.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_OFFICE_TELEPHONE_NUMBER.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_HOME_TELEPHONE_NUMBER.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_BUSINESS_FAX_NUMBER.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_MOBILE_TELEPHONE_NUMBER.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email1EmailAddress.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email1DisplayName.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email1EmailAddressType.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email2EmailAddress.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email2DisplayName.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email2EmailAddressType.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email3EmailAddress.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email3DisplayName.Tag.ToStringRepresentation(),
                    MailUser.Attributes.Email3EmailAddressType.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_HOME_ADDRESS_STREET.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_HOME_ADDRESS_CITY.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_HOME_ADDRESS_STATE_OR_PROVINCE.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_HOME_ADDRESS_POSTAL_CODE.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_HOME_ADDRESS_COUNTRY.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_LOCALITY.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_COUNTRY.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_STREET_ADDRESS.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_ACCOUNT.Tag.ToStringRepresentation(),



                    MailUser.Attributes.PR_ASSISTANT.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_COMMENT.Tag.ToStringRepresentation(),
                    "0x6004001E",
                    AddressContainerObject.Attributes.PR_EMAIL_ADDRESS.Tag.ToStringRepresentation(),
                    AddressContainerObject.Attributes.PR_ADDR_TYPE.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_GENDER.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_HOME_FAX_NUMBER.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_POSTAL_CODE.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_OFFICE_LOCATION.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_OTHER_TELEPHONE_NUMBER.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_PAGER_TELEPHONE_NUMBER.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_POSTAL_ADDRESS.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_PRIMARY_FAX_NUMBER.Tag.ToStringRepresentation(),
                    MailUser.Attributes.EncryptionProviders.Tag.ToStringRepresentation(),
                    MailUser.Attributes.DelegateAddreses.Tag.ToStringRepresentation(),
                    MailUser.Attributes.EncryptionCertificatesIDs.Tag.ToStringRepresentation(),
                    "0x816C0003",
                    UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag.ToStringRepresentation(),
                    MailUser.Attributes.PR_SEND_RICH_INFO.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_OTHER_ADDRESS_STREET.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_OTHER_ADDRESS_CITY.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_OTHER_ADDRESS_STATE_OR_PROVINCE.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_OTHER_ADDRESS_POSTAL_CODE.Tag.ToStringRepresentation(),
                    UserAddress.Attributes.PR_OTHER_ADDRESS_COUNTRY.Tag.ToStringRepresentation(),
                };

                // The controller handles the tags one by one in this order, so the order only
                // affects the sequence of calls.
                return result;
            }
        }

        #endregion IPartialDocumentCardInfo Members
    }
}
