/*
 * Folder variant of the document card controller: it adds one property tag to the hidden-tags
 * dictionary before the base method fills the rest, and it reports the folder form's unique name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using DS;

namespace JalmeZo.Web.DocumentCard.Models.DocumentCard
{
    public class FolderDocumentCardPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        public FolderDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel) { }

        protected override void _FillHiddenTagsDictionary(Dictionary<TPropertyTag, Object> tagsArray)
        {
            // The indexer assignment overwrites instead of throwing on a repeated key, so if the
            // base call below sets the same tag, its value replaces this null.
            tagsArray[PropertyTag.FromString("0x35E30F00")] = null;
            base._FillHiddenTagsDictionary(tagsArray);
        }

        public override string UniqueName
        {
            get { return FolderDocumentCardPartialFormInfo.FormUniqueName; }
        }
    }
}
