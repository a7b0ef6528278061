/*
 * Form for non-delivery report messages, created by NondeliveryReportFormInfo. It inherits its
 * display from BaseReportForm, whose ActivateRoutine loads the HTML body that ReportHelper builds
 * from the held object.
 */
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Runtime.ExceptionServices;
using System.Net.Security;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.Plugin.Reports
{
    class UndeliveryReportForm : BaseReportForm
    {
        protected override string FormUniqueName
        {
            // Uses the NondeliveryReport entry, the same one NondeliveryReportFormInfo.UniqueName
            // returns, so the two must change together.
            get { return FormNames.NondeliveryReport; }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Only forwards to the base, so actions behave as in BaseReportForm.
            base.ActionPerform(actionUniqueName);
        }
    }
}
