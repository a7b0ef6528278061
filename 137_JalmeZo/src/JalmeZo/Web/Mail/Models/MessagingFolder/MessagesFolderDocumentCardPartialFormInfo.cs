/*
 * Adds a folder-properties card for objects in the MessagesFolder category, drawn with the shared
 * document card view at the bottom of the page and hidden from guests. The descriptor names
 * ObjectPropertiesPartialFormInfo as the form it overrides and creates a
 * MessagesFolderDocumentCardPartialViewObjectController on each call. That controller extends the
 * generic document card in two ways. It hides two folder-internal tags. For special messaging
 * folders it also locks the display name and switches the whole form model to view-only. Both
 * overrides add their entries before deferring to the base class.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System.Collections.Generic;
namespace JalmeZo.Web.Mail.Models.MessagingFolder
{
    public class MessagesFolderDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IGuestFormInfo
    {
        #region Static Fields

        /// <summary>
        /// Equals the type's full name,
        /// JalmeZo.Web.Mail.Models.MessagingFolder.MessagesFolderDocumentCardPartialFormInfo; the
        /// controller's UniqueName reads this same field, so form and controller report one
        /// identity.
        /// </summary>
        public static string FormUniqueName = typeof(MessagesFolderDocumentCardPartialFormInfo).FullName;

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
            get { return Resource.FolderPropertiesName; }
        }


        public string Description
        {
            get { return Resource.FolderPropertiesDescription; }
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
                return new string[] { MessagesFolder.Category.Name };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new MessagesFolderDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// A literal type name rather than typeof, so a rename or move of the overridden form class
        /// is not followed here.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" };
            }
        }

        public bool HideForGuest
        {
            get { return true; }
        }

        #endregion IPartialFormInfo Members
    }

    public partial class MessagesFolderDocumentCardPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        #region Constructors

        public MessagesFolderDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Only the keys carry meaning, so the values are null; the indexer replaces a tag that is
        /// already present instead of throwing, which keeps repeated tags harmless.
        /// </summary>
        protected override void _FillHiddenTagsDictionary(Dictionary<DS.TPropertyTag, object> tagsArray)
        {
            tagsArray[MessagesFolder.PR_CONTAINER_CLASS] = null;
            tagsArray[InboundMessagesFolder.Attributes.MessagesCategory.Tag] = null;

            base._FillHiddenTagsDictionary(tagsArray);
        }

        protected override void _FillReadonlyTagsDictionary(Dictionary<DS.TPropertyTag, object> tagsArray)
        {
            if (IsSpecialMessagingFolder)
            {
                tagsArray[PropertyTags.DisplayName] = null;
                // Changes the mode of the whole form model, going beyond the single read-only tag
                // added above; folders that are not special keep whatever mode they already had.
                this._PartialFormModel.EditMode = EditMode.ViewOnly;
            }


            base._FillReadonlyTagsDictionary(tagsArray);
        }

        #endregion Methods

        #region Properties

        public override string UniqueName
        {
            get { return MessagesFolderDocumentCardPartialFormInfo.FormUniqueName; }
        }

        #endregion Properties
    }
}
