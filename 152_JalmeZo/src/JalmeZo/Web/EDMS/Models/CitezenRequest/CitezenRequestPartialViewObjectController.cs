/*
 * Prefills new citizen requests with the acting user as the worker. After the base load,
 * _SetProjectProperties writes the session's ActAsUserOID into both the form property for the
 * worker tag and the object holder's worker reference, then saves the holder. Requests that are
 * not new are left as loaded.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.CitezenRequest
{
    public class CitezenRequestPartialViewObjectController : DocumentCardPartialViewObjectController
    {
        public CitezenRequestPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();
        }

        public override void AfterSave()
        {
            base.AfterSave();
        }

        public override void AfterLoad()
        {
            base.AfterLoad();

            _SetProjectProperties();
        }

        private void _SetProjectProperties()
        {
            // Only new requests are touched, so an existing worker is never overwritten on load.
            if (this._PartialFormModel.IsNew)
            {
                // The form property and the holder's reference are both set, so the card shows the
                // same worker the object holds.
                this._PartialFormModel.Properties[PropertyTags.CA_IncomingLetter.EDMS_FIELD_WORKER.ToStringRepresentation()] = this._PartialFormModel.ObjectHolder.Session.ActAsUserOID;
                this._PartialFormModel.ObjectHolder[PropertyTags.CA_IncomingLetter.EDMS_FIELD_WORKER].OID = this._PartialFormModel.ObjectHolder.Session.ActAsUserOID;
                this._PartialFormModel.ObjectHolder.SaveChanges();
            }
        }
    }
}
