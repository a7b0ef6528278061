#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.MailControls.Models;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    #line 1 "..\..\Views\Contact\_DistributionListRow2.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Contact\_DistributionListRow2.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Contact\_DistributionListRow2.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Contact\_DistributionListRow2.cshtml"
    using JalmeZo.Web.Mail.Views.Contact;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Contact\_DistributionListRow2.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_DistributionListRow2.cshtml")]
    public class _Views_Contact__DistributionListRow2_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.EasyContainer.EasyContainerRowSettings>
    {
        public _Views_Contact__DistributionListRow2_cshtml()
        {
        }
        public override void Execute()
        {



            
            #line 9 "..\..\Views\Contact\_DistributionListRow2.cshtml"
  
    
    var rowDataAttribute = "rowIndex" + Model.Index;
    var data = Model.Value as AddressDescriptionHolder;

    // check the type of content
    if(data == null || data.Type == "JALMEZO")
    {
        return;
    }

    

            
            #line default
            #line hidden
WriteLiteral("\n\n<tr");

WriteLiteral(" data-index=\"");


            
            #line 22 "..\..\Views\Contact\_DistributionListRow2.cshtml"
                    Write(Model.Index);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-tag=\"");


            
            #line 22 "..\..\Views\Contact\_DistributionListRow2.cshtml"
                                          Write(AddressDescriptionHolder.AddressDescriptionHolderToJson(data));

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\n\n");

WriteLiteral("\t");


            
            #line 24 "..\..\Views\Contact\_DistributionListRow2.cshtml"
Write(Html.EasyContainerSelectRowInput(Model));

            
            #line default
            #line hidden
WriteLiteral("\n\t\n");

WriteLiteral("\t");


            
            #line 26 "..\..\Views\Contact\_DistributionListRow2.cshtml"
Write(Html.EasyContainerIconCellControl(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Mail.Content.images.contact.png"), true));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("\t");


            
            #line 27 "..\..\Views\Contact\_DistributionListRow2.cshtml"
Write(Html.EasyContainerTextCellControl(Model.Columns[1], data.Name, true));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("\t");


            
            #line 28 "..\..\Views\Contact\_DistributionListRow2.cshtml"
Write(Html.EasyContainerTextCellControl(Model.Columns[2], data.Address, true));

            
            #line default
            #line hidden
WriteLiteral("\n\n</tr>\n");


        }
    }
}
#pragma warning restore 1591
