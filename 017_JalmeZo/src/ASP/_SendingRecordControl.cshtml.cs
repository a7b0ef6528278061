#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\_SendingRecordControl.cshtml"
    using JalmeZo.Web.EDI.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\_SendingRecordControl.cshtml"
    using JalmeZo.Web.DocumentCard.Helpers;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\_SendingRecordControl.cshtml"
    using JalmeZo.Web.EDI.Views;
    
    #line default
    #line hidden
    using System.Web.Security.AntiXss;
    using AntiXssEncoder = System.Web.Security.AntiXss.AntiXssEncoder;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_SendingRecordControl.cshtml")]
    public class _Views__SendingRecordControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views__SendingRecordControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            
            #line 6 "..\..\Views\_SendingRecordControl.cshtml"
  
    var helper = new SendingRecordControlHelper(Model);

            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.EDRPOURecipientFieldSettings, JalmeZo.Web.EDI.Views.Resource.EDRPOURecipient);

            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.RecipientDepartmentFieldSettings, JalmeZo.Web.EDI.Views.Resource.RecipientDepartment);

            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.ResultingUniqueFileNameFieldSettings, JalmeZo.Web.EDI.Views.Resource.ResultingUniqueFileName);

            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.SendedDateFieldSettings, JalmeZo.Web.EDI.Views.Resource.SendedDate);

            
            #line default
            #line hidden
            
            #line 14 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.DeliveredDateFieldSettings, JalmeZo.Web.EDI.Views.Resource.DeliveredDate);

            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.AcceptedDateFieldSettings, JalmeZo.Web.EDI.Views.Resource.AcceptedDate);

            
            #line default
            #line hidden
            
            #line 16 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.RejectedDateFieldSettings, JalmeZo.Web.EDI.Views.Resource.RejectedDate);

            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\_SendingRecordControl.cshtml"
DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.ReceiptContentFieldSettings, JalmeZo.Web.EDI.Views.Resource.ReceiptContent);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
