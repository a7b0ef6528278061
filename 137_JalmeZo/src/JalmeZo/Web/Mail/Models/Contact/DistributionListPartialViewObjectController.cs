/*
 * Runs the load and save hooks of the distribution list form. Both hooks force edit-only mode and
 * then fill partial properties under DistributionListPartialFormInfo's key before calling the base
 * hook. On load it copies the display name into the form and exposes the list's addresses as the
 * "Address" partial property. On save it writes the form's display name back to the object holder,
 * then re-reads the addresses from the holder.
 */
using System;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.DistributionList;
using DS;

namespace JalmeZo.Web.Mail.Models.Contact
{
    public class DistributionListPartialViewObjectController : BasePartialViewObjectController
    {
        public DistributionListPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {

        }

        public override void BeforeLoad()
        {
            _PartialFormModel.EditMode = EditMode.EditOnly;

            // Copies the object's DisplayName into the partial form model under this form's key,
            // so the form shows the stored name.
            PartialFormModelExtender.SetPartialPropertyValueByTag(_PartialFormModel, DistributionListPartialFormInfo.FormUniqueName, PropertyTags.DisplayName);

            Dravodor.JalmeZo.ObjectModel.Data.Messaging.DistributionList.DistributionListHelper helper = new DistributionListHelper(_PartialFormModel.ObjectHolder);
            // "Address" is a string key, so it must match the name the form reads. The helper
            // derives the addresses from the object holder at the time it is built.
            PartialFormModelExtender.SetPartialPropertyValue(_PartialFormModel, DistributionListPartialFormInfo.FormUniqueName, "Address", helper.Address);
        
            base.BeforeLoad();
        }

        public override void BeforeSave()
        {
            _PartialFormModel.EditMode = EditMode.EditOnly;

            // A missing display name becomes an empty string, so the holder's DisplayName is
            // always set to a string and never to null.
            var dispalyOverridenPropertyValue = PartialFormModelExtender.GetPartialPropertyStringValue(_PartialFormModel, DistributionListPartialFormInfo.FormUniqueName, PropertyTags.DisplayName.ToStringRepresentation()) ?? string.Empty;
            PartialFormModel.SetProperty(_PartialFormModel.ObjectHolder, PropertyTags.DisplayName, AttributeFormat.String, dispalyOverridenPropertyValue);

            // The helper is built only after DisplayName is written back, so it sees the updated
            // holder.
            Dravodor.JalmeZo.ObjectModel.Data.Messaging.DistributionList.DistributionListHelper helper = new DistributionListHelper(_PartialFormModel.ObjectHolder);
            PartialFormModelExtender.SetPartialPropertyValue(_PartialFormModel, DistributionListPartialFormInfo.FormUniqueName, "Address", helper.Address);

            base.BeforeSave();
        }

        public override string UniqueName
        {
            get { return DistributionListPartialFormInfo.FormUniqueName; }
        }
    }
}
