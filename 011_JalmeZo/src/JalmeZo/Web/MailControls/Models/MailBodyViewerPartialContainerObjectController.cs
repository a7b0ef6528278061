/*
 * Supplies the read-only body shown for inbound messages and reports. Objects whose category is or
 * inherits from the Report category get HTML built by ReportHelper. Other objects get
 * WebMailHelper's content. The result is stored under the viewer partial's "Content" property
 * before the base load runs.
 */
using System.Web;
using DS;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.MailControls.Models.Signature;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.Messaging.Plugin.Reports;

namespace JalmeZo.Web.MailControls.Models
{
    internal class MailBodyViewerPartialContainerObjectController : AddressesPartialContainerObjectController
    {
        #region Constructor
        public MailBodyViewerPartialContainerObjectController(IFormInfo formInfo, ApplicationController ApplicationController,
            PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController,partialFormModel)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Content starts empty and is always replaced by one of the two branches. It is written to
        /// the partial property before the base BeforeLoad runs.
        /// </summary>
        public override void BeforeLoad()
        {
            string content = string.Empty;
            // not report
            if (!_PartialFormModel.ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(
                    _PartialFormModel.ObjectHolder.CategoryId, Report.Category.OID))
            {
                // For ordinary mail the body text comes straight from the message object through
                // WebMailHelper.
                WebMailHelper helper = new WebMailHelper(_PartialFormModel.ObjectHolder);
                content = helper.Content;
            }
            else
            {
                // Report objects have their HTML built from the report data rather than read from
                // a stored body.
                content = ReportHelper.BuildHtmlBodyForReport(_PartialFormModel.ObjectHolder);
            }
           
            _PartialFormModel.SetPartialPropertyValue(MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "Content", content);
            
            base.BeforeLoad();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Matches the key used when setting "Content" in BeforeLoad.
        /// </summary>
        public override string UniqueName
        {
            get { return MailBodyViewerPartialDocumentCardInfo.FormUniqueName; }
        }
        #endregion
    }
}
