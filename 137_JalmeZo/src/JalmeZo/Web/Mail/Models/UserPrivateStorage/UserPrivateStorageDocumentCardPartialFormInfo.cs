/*
 * Adds a properties card for objects in the user private storage category, using the shared
 * document card view at the bottom of the page and hidden from guests. It borrows the messaging
 * folder resource strings and icon, and replaces both the generic object properties form and the
 * signatures container. Its controller extends the generic document card. It hides the container
 * class, the messages category and seven root folder identifier tags. It also makes the display
 * name read-only and the whole form view-only for every object.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System.Collections.Generic;
namespace JalmeZo.Web.Mail.Models.UserPrivateStorage
{
    public class UserPrivateStorageDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IGuestFormInfo
    {
        #region Static Fields

        public static string FormUniqueName = typeof(UserPrivateStorageDocumentCardPartialFormInfo).FullName;

        #endregion Static Fields

        #region IPartialFormInfo Members

        public string URL
        {
            get { return "~/Views/DocumentCard/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Bottom; }
        }


        public string Name
        {
            // Resource is taken from the MessagingFolder namespace, so this card shows the same
            // name and description as the messages folder card.
            get { return MessagingFolder.Resource.FolderPropertiesName; }
        }


        public string Description
        {
            get { return MessagingFolder.Resource.FolderPropertiesDescription; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.MessagesFolder.png"; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { Categories.CategoryUserPrivateStorageName };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new UserPrivateStorageDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }


        /// <summary>
        /// The second entry is read from SignaturesPartialControllerCardInfo.FormUniqueName and
        /// follows a rename of that class; the first is a literal type name and does not.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[]
                {
                    "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo",
                    Signature.SignaturesPartialControllerCardInfo.FormUniqueName
                };
            }
        }

        public bool HideForGuest
        {
            get { return true; }
        }

        #endregion IPartialFormInfo Members
    }

    public class UserPrivateStorageDocumentCardPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        #region Constructors

        public UserPrivateStorageDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Tags are added as keys with null values, and the indexer replaces a tag that is already
        /// present instead of throwing. The first two tags match the messages folder controller;
        /// the seven root folder identifier tags are added on top.
        /// </summary>
        protected override void _FillHiddenTagsDictionary(Dictionary<DS.TPropertyTag, object> tagsArray)
        {
            tagsArray[MessagesFolder.PR_CONTAINER_CLASS] = null;
            tagsArray[InboundMessagesFolder.Attributes.MessagesCategory.Tag] = null;
            tagsArray[RootMessagesFolder.PR_IPM_CONTACTS_OID] = null;
            tagsArray[RootMessagesFolder.PR_IPM_DRAFTS_OID] = null;
            tagsArray[RootMessagesFolder.PR_IPM_INBOX_OID] = null;
            tagsArray[RootMessagesFolder.PR_IPM_OUTBOX_OID] = null;
            tagsArray[RootMessagesFolder.PR_IPM_SENTMAIL_OID] = null;
            tagsArray[RootMessagesFolder.PR_IPM_SUGGESTED_CONTACTS_OID] = null;
            tagsArray[RootMessagesFolder.PR_IPM_WASTEBASKET_OID] = null;

            base._FillHiddenTagsDictionary(tagsArray);
        }

        protected override void _FillReadonlyTagsDictionary(Dictionary<DS.TPropertyTag, object> tagsArray)
        {
            // Unlike the messages folder controller, which does this only for special folders,
            // here the read-only display name and view-only mode apply to every object on this
            // card, before the base method runs.
            tagsArray[PropertyTags.DisplayName] = null;
            this._PartialFormModel.EditMode = EditMode.ViewOnly;

            base._FillReadonlyTagsDictionary(tagsArray);
        }

        #endregion Methods

        #region Properties

        public override string UniqueName
        {
            get { return UserPrivateStorageDocumentCardPartialFormInfo.FormUniqueName; }
        }

        #endregion Properties
    }
}
