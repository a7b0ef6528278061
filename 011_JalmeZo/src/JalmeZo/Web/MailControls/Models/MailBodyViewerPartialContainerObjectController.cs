using System.Web;
using DS;
using DS.ClassSystems;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Interfaces.Helpers;
using JalmeZo.Web.Modules.EmailConversations;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.MailControls.Models.Signature;
using JalmeZo.Web.Modules.Forms.SimpleControls.EntryEditorList;
using JalmeZo.Web.Modules.Queries;
using JalmeZo.Web.Modules.TimeTracker;
using JalmeZo.Web.Modules.TimeTracker.EditForms;
using JalmeZo.Web.Modules.TimeTracker.TimeInfo;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.UserSelector.UsersKind;
using JalmeZo.Web.Modules.UserSelector.UsersKind.Queries;
using JalmeZo.Web.Responses;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters.Sorts;
using Dravodor.JalmeZo.ApplicationServer.Exceptions;
using Dravodor.JalmeZo.ApplicationServer.Exceptions.Types.Errors;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Reminder;
using Dravodor.JalmeZo.ApplicationServer.Messaging.SecurityDescriptors;
using Dravodor.JalmeZo.ApplicationServer.Security;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Interfaces;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Interfaces.Validation;
using Dravodor.JalmeZo.ObjectModel.Common;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Interfaces;
using Dravodor.JalmeZo.Web.Services.Clients;
using Dravodor.JalmeZo.WebLibrary;
using Dravodor.JalmeZo.WebLibrary.Services.Clients;

using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.ApplicationServer.Messaging.SchemaMetaInfo.Categories;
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
        public override void BeforeLoad()
        {
            string content = string.Empty;
            // not report
            if (!_PartialFormModel.ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(
                    _PartialFormModel.ObjectHolder.CategoryId, Report.Category.OID))
            {
                WebMailHelper helper = new WebMailHelper(_PartialFormModel.ObjectHolder);
                content = helper.Content;
            }
            else
            {
                content = ReportHelper.BuildHtmlBodyForReport(_PartialFormModel.ObjectHolder);
            }
           
            _PartialFormModel.SetPartialPropertyValue(MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "Content", content);
            
            base.BeforeLoad();
        }
        #endregion

        #region Properties

        public override string UniqueName
        {
            get { return MailBodyViewerPartialDocumentCardInfo.FormUniqueName; }
        }
        #endregion
    }
}
