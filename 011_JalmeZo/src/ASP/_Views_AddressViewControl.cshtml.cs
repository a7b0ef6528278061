namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ObjectModel;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.MailControls.Helpers;
    using JalmeZo.Web.MailControls.Models;
    using JalmeZo.Web.MailControls.Views;
    using JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_AddressViewControl.cshtml")]
    public class _Views__AddressViewControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Views__AddressViewControl_cshtml() {
        }
        public override void Execute() {
WriteLiteral("\n");


            
            #line 3 "..\..\Views\_AddressViewControl.cshtml"
  
    AddressDescription2 from = Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "Sender") as AddressDescription2;
    AddressDescription2 fromrep = Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "SentRepresenting") as AddressDescription2;
    AddressDescription[] to = Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "ToAddresses") as AddressDescription[];
    AddressDescription[] cc = Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "CcAddresses") as AddressDescription[];
    Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "BcAddresses");

    bool displayFromrep = false;

    if(from != null && fromrep != null ) 
    {
        displayFromrep = string.Compare(from.Address, fromrep.Address, StringComparison.OrdinalIgnoreCase) != 0;
    }



#line default
#line hidden

WriteLiteral("\n<div");

WriteLiteral(" class=\"mailInfoContainer-table\"");

WriteLiteral(">\n");



            
            #line 16 "..\..\Views\_AddressViewControl.cshtml"
     if (from != null)
    {

#line default
#line hidden

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-row\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-header\"");

WriteLiteral(">");

            
            #line 18 "..\..\Views\_AddressViewControl.cshtml"
                                                 Write(Resource.FromInbound);

#line default
#line hidden

WriteLiteral("</div>\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-editor editor-field\"");

WriteLiteral(">");

            
            #line 19 "..\..\Views\_AddressViewControl.cshtml"
                                                                  Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "Sender", new AddressDescription[] { from })));

#line default
#line hidden

WriteLiteral("</div>\n\t\t</div>\n");

            
            #line 21 "..\..\Views\_AddressViewControl.cshtml"
    }

#line default
#line hidden

WriteLiteral("\n");



            
            #line 23 "..\..\Views\_AddressViewControl.cshtml"
     if (fromrep != null & displayFromrep)
    {

#line default
#line hidden

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-row\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-header\"");

WriteLiteral(">");

            
            #line 25 "..\..\Views\_AddressViewControl.cshtml"
                                                 Write(Resource.FromRepresentingInbound);

#line default
#line hidden

WriteLiteral("</div>\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-editor editor-field\"");

WriteLiteral(">");

            
            #line 26 "..\..\Views\_AddressViewControl.cshtml"
                                                                  Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "SentRepresenting", new AddressDescription[] { fromrep })));

#line default
#line hidden

WriteLiteral("</div>\n\t\t</div>\n");

            
            #line 28 "..\..\Views\_AddressViewControl.cshtml"
    }

#line default
#line hidden

WriteLiteral("\n");



            
            #line 30 "..\..\Views\_AddressViewControl.cshtml"
     if (to != null && to.Length != 0)
    {

#line default
#line hidden

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-row\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-header\"");

WriteLiteral(">");

            
            #line 32 "..\..\Views\_AddressViewControl.cshtml"
                                                 Write(Resource.ToInbound);

#line default
#line hidden

WriteLiteral("</div>\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-editor editor-field\"");

WriteLiteral(">");

            
            #line 33 "..\..\Views\_AddressViewControl.cshtml"
                                                                  Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "AddressDescriptionToAddresses", to)));

#line default
#line hidden

WriteLiteral("</div>\n\t\t</div>\r\n");

            
            #line 35 "..\..\Views\_AddressViewControl.cshtml"
     
    }

#line default
#line hidden

WriteLiteral("\n");



            
            #line 37 "..\..\Views\_AddressViewControl.cshtml"
     if (cc != null && cc.Length != 0)
    {

#line default
#line hidden

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-row\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-header\"");

WriteLiteral(">");

            
            #line 39 "..\..\Views\_AddressViewControl.cshtml"
                                                 Write(Resource.CCInbound);

#line default
#line hidden

WriteLiteral("</div>\n\t\t\t<div");

WriteLiteral(" class=\"mailInfoContainer-cell-editor editor-field\"");

WriteLiteral(">");

            
            #line 40 "..\..\Views\_AddressViewControl.cshtml"
                                                                  Write(Html.Raw(AddressViewerControlHelper.AddressViewerControl(Html, "AddressDescriptionCopyAddresses", cc)));

#line default
#line hidden

WriteLiteral("</div>\n\t\t</div>\r\n");

            
            #line 42 "..\..\Views\_AddressViewControl.cshtml"
     
    }

#line default
#line hidden

WriteLiteral("</div>\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\t\t$(\'.mailInfoContainer-table\').parents(\".form-part" +
"-content:first\").find(\'.documentCard-cell-label\').css(\'min-width\', \'80px\');\r\n\t})" +
";\r\n</script>");

        }
    }
}
#pragma warning restore 1591
