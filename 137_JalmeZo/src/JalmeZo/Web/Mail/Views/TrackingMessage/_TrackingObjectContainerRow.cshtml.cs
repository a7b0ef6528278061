#pragma warning disable 1591

namespace JalmeZo.Web.Mail.Views.TrackingMessage
{
    #line 1 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
    using Dravodor.JalmeZo.Messaging.Plugin.Tracking;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
    using JalmeZo.Web.ObjectContainer.Extenders;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TrackingMessage/_TrackingObjectContainerRow.cshtml")]
    
    #line 1 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
    public class _Page_Views_TrackingMessage__TrackingObjectContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings>
    {
        public _Page_Views_TrackingMessage__TrackingObjectContainerRow_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {

            
            #line 7 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
  
    IObjectHolder objectHolder = Model.ObjectHolder;
    var columnInfos = ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);

            
            #line default
            #line hidden
WriteLiteral("<div id=\"ObjectContainer-ObjectPreview\" class=\"ObjectContainer-ObjectPreview\">\r\n");

            
            #line 12 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
       
        foreach(var columnInfo in columnInfos)
        {
            if (columnInfo.Index == 2)
            {
                string deliveryTime = TrackingHelper.FormatStringDateString(objectHolder, Recipient.PR_RECIPIENT_TRACKSTATUS_DELIVERY, Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_DELIVERY);
                
            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
           Write(Html.ObjectContainerTextCellControl(columnInfo, deliveryTime));

            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
                                                                             
            }
            else if (columnInfo.Index == 3)
            {
                string readTime = TrackingHelper.FormatStringDateString(objectHolder, Recipient.PR_RECIPIENT_TRACKSTATUS_READ, Recipient.PR_RECIPIENT_TRACKSTATUS_TIME_READ);
                
            
            #line default
            #line hidden
            
            #line 21 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
           Write(Html.ObjectContainerTextCellControl(columnInfo, readTime));

            
            #line default
            #line hidden
            
            #line 21 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
                                                                         
            }
            else
            {
                
            
            #line default
            #line hidden
            
            #line 25 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
           Write(Html.ObjectContainerCellControl(columnInfo, objectHolder));

            
            #line default
            #line hidden
            
            #line 25 "..\..\Views\TrackingMessage\_TrackingObjectContainerRow.cshtml"
                                                                         
            }
        }
        

            
            #line default
            #line hidden
WriteLiteral("</div>");

        }
    }
}
#pragma warning restore 1591
