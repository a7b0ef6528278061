/*
 * Ties document registration into the document card's load and save cycle. After a save, when the
 * helper reports CreatedDirectly, IsUserRegistrator, ReadyForRegistration and not IsRegistered, it
 * registers the document and writes the returned number and date back into the form properties.
 * After a load, a registered document gets its number, date and content fields made read-only. An
 * unregistered one that passes the CheckNumerator test gets a read-only number showing placeholder
 * text and the session time as its date. Both load paths add tags to a read-only list kept in the
 * document card form's partial properties.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.EDMS.Models.DocumentRegistration;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeZo.Web.EDMS.Models.BaseDocument
{
    public class BaseDocumentController : DocumentCardPartialViewObjectController
    {
        public BaseDocumentController(IFormInfo formInfo, ApplicationController applicationController, PartialFormModel partialFormModel)
            : base(formInfo, applicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();
        }

        /// <summary>
        /// The base save runs first. Registration follows only when all four helper checks pass, so
        /// saving a document that is already registered leaves its number and date untouched.
        /// </summary>
        public override void AfterSave()
        {
            base.AfterSave();

            // Each hook builds its own helper over the current object holder and disposes it at
            // the end of the block, so no registration state carries over between calls.
            using (WebDocumentRegistrationHelper helper = new WebDocumentRegistrationHelper(this._PartialFormModel.ObjectHolder))
            {
                if (helper.CreatedDirectly && helper.IsUserRegistrator && !helper.IsRegistered && helper.ReadyForRegistration)
                {
                    string regNum;
                    DateTime regDate;
                    helper.Register(out regNum, out regDate);
                    this._PartialFormModel.Properties[Document.Attributes.RegNumber.Name] = regNum;
                    this._PartialFormModel.Properties[Document.Attributes.RegDate.Name] = regDate;
                }
            }
        }

        public override void AfterLoad()
        {
            base.AfterLoad();

            using (WebDocumentRegistrationHelper helper = new WebDocumentRegistrationHelper(this._PartialFormModel.ObjectHolder))
            {
                // The registered branch wins. The numerator branch is reached only for
                // unregistered documents that also pass the other three checks.
                if (helper.IsRegistered)
                {
                    //Disable editing reg.number if document is registered
                    _ReadOnlyRegNumber(new TPropertyTag[]
                    {
                        Document.Attributes.RegNumber.Tag,
                        Document.Attributes.RegDate.Tag,
                        PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT
                    });
                }
                else if (helper.CreatedDirectly && helper.IsUserRegistrator && helper.CheckNumerator)
                {
                    // Only the number is locked here. The date stays editable and is prefilled on
                    // the next line.
                    _ReadOnlyRegNumber(new TPropertyTag[] { Document.Attributes.RegNumber.Tag });
                    // The number field shows the resource placeholder text instead of a value; a
                    // real number is written only by the registration in AfterSave.
                    this._PartialFormModel.Properties[Document.Attributes.RegNumber.Tag.ToStringRepresentation()] = Resources.NumeratorConnectedText;
                    // The session's UTC time is converted to the local time zone of the machine
                    // running this code.
                    this._PartialFormModel.Properties[Document.Attributes.RegDate.Tag.ToStringRepresentation()] = this._PartialFormModel.ObjectHolder.Session.Session.UTCTime.ToLocalTime();
                }
            }
        }

        /// <summary>
        /// Appends the given tags to the read-only tag list of the document card form. If the
        /// partial properties have no entry for that form, it returns without changes. An existing
        /// value that is not a string array is replaced by the new tags alone. A tag already in the
        /// list is added again, not de-duplicated.
        /// </summary>
        private void _ReadOnlyRegNumber(TPropertyTag[] propertyTags)
        {
            Dictionary<string, object> partialProperties;

            if (!this._PartialFormModel.PartialProperties.TryGetValue(DocumentCardPartialFormInfo.FormUniqueName, out partialProperties))
                return;
            List<string> fields = new List<string>();
            object obj;
            if (partialProperties.TryGetValue(DocumentCardHelper.ReadonlyTagsName, out obj) && obj is string[])
            {
                string[] readonlyFields = obj as string[];
                if (readonlyFields.Length > 0)
                    fields.AddRange(readonlyFields);
            }
            foreach (TPropertyTag tag in propertyTags)
                fields.Add(tag.ToStringRepresentation());
            // A new array is always stored, so the old array object is never modified in place.
            partialProperties[DocumentCardHelper.ReadonlyTagsName] = fields.ToArray();
        }
    }
}
