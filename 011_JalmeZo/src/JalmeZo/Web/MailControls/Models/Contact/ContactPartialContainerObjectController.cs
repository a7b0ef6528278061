/*
 * Drives the read-only contact card. On load it forces view-only mode and passes a fixed set of
 * contact property tags, plus the session's address named tags, to the form model under the
 * contact form's key. On save it writes every property stored under that key back to the object.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System.Collections.Generic;

namespace JalmeZo.Web.MailControls.Models.Contact
{
    internal class ContactPartialContainerObjectController : BasePartialViewObjectController
    {
        /// <summary>
        /// Ties this controller to the contact card's key, the same key used by every property call
        /// below.
        /// </summary>
        public override string UniqueName { get { return ContactPartialDocumentCardInfo.FormUniqueName; } }

        #region Constructor

        public ContactPartialContainerObjectController(IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        #endregion Constructor

        #region BasePartialViewObjectController Members

        public override void BeforeLoad()
        {
            _PartialFormModel.EditMode = EditMode.ViewOnly;

            // The cast yields null when the controller was built with another form info; then only
            // the named tags below are applied.
            ContactPartialDocumentCardInfo contactPartialDocumentCardInfo = _ViewFormInfo as ContactPartialDocumentCardInfo;

            if (contactPartialDocumentCardInfo != null && contactPartialDocumentCardInfo.PropertyTagsToHide != null)
            {
                foreach (string tagAsString in contactPartialDocumentCardInfo.PropertyTagsToHide)
                {
                    DS.TPropertyTag tag = tagAsString.ToPropertyTag();

                    _PartialFormModel.SetPartialPropertyValueByTag(ContactPartialDocumentCardInfo.FormUniqueName, tag);
                }
            }

            Dravodor.JalmeZo.ApplicationServer.Messaging.AddressNamedPropertiesHelper namedPropertiesHelper = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressNamedPropertiesHelper(this._PartialFormModel.JalmeZoSession.Session);
            foreach (DS.TPropertyTag tag in namedPropertiesHelper.NamedTags)
            {
                _PartialFormModel.SetPartialPropertyValueByTag(ContactPartialDocumentCardInfo.FormUniqueName, tag);
            }

            // Runs only after both sets of tags have been passed to the form model.
            base.BeforeLoad();
        }

        public override void BeforeSave()
        {
            _PartialFormModel.EditMode = EditMode.ViewOnly;

            Dictionary<string, object> dictionary;

            // Keys are parsed back with ToPropertyTag, so they must be tag strings; when nothing
            // is stored under the contact key, nothing is written.
            if (_PartialFormModel.PartialProperties.TryGetValue(ContactPartialDocumentCardInfo.FormUniqueName, out dictionary))
            {
                foreach (KeyValuePair<string, object> pair in dictionary)
                {
                    // Each value goes to the object holder with the default AttributeFormat.
                    JalmeZo.Web.Models.PartialFormModel.SetProperty(_PartialFormModel.ObjectHolder, pair.Key.ToPropertyTag(), default(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat), pair.Value);
                }
            }

            base.BeforeSave();
        }

        #endregion BasePartialViewObjectController Members

    }
}
