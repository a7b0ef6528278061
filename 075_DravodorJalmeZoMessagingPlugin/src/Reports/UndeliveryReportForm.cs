using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Objects;
using Dravodor.JalmeZo.ApplicationServer.Objects.Schema;
using Dravodor.JalmeZo.ApplicationServer.Categories;
using Dravodor.JalmeZo.ApplicationServer.Rules;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.Plugin.ROSession;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Objects;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.MenuCommands;
using Dravodor.Libs.JalmeZo;
using System.Runtime.ExceptionServices;
using System.Net.Security;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Objects.Formatting;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tools.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Controls.Interfaces.Common.Events;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Controls.Interfaces.Specialized;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Controls.Interfaces.Specialized.Common;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Controls.Interfaces.Specialized.Tables;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DataLink;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Dialogs.Interfaces;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Forms.Interfaces;
using Dravodor.JalmeZo.ObjectModel.Logger.Interfaces;
using Dravodor.JalmeZo.ObjectModel.ThreadManagement;

namespace Dravodor.JalmeZo.Messaging.Plugin.Reports
{
    /// <summary>
    /// Non-delivery notice form, created by NondeliveryReportFormInfo. The class name says
    /// Undelivery while its key says Nondelivery.
    /// </summary>
    class UndeliveryReportForm : BaseReportForm
    {
        protected override string FormUniqueName
        {
            // Must equal NondeliveryReportFormInfo.UniqueName. Both read
            // FormNames.NondeliveryReport.
            get { return FormNames.NondeliveryReport; }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Forwards every action to the inbound message form unchanged.
            base.ActionPerform(actionUniqueName);
        }
    }
}
